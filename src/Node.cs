/*
 * A level-select node whose state comes from PlayerPrefs. The presence of the key "LevelDone" plus
 * NodeCounter marks a finished level, and "LevelCounter" holds progress. Init shows finished nodes
 * as green and unclickable. Selected opens the node through its animated child ca. Init2 reveals
 * newly reachable nodes and closes an open one by sending ca a close message that depends on
 * completion.
 */
using UnityEngine;

[System.Serializable]
public class Node : MonoBehaviour
{
    public Transform Red;
    public Transform Red2;
    public Transform Gray;
    public Transform Green;
    public Transform ca;

    public bool act;

    public int NodeCounter;
    public int LevelCounter, SubCounter;
    public int opened;

    public Node()
    {
    }

    // Use this for initialization
    public virtual void Start()
    {
    }

    public virtual void Init() //Init
    {
        LevelCounter = PlayerPrefs.GetInt("LevelCounter");

        

        // Applies only to a closed node. For NodeCounter 3 it checks the key "LevelDone3".
        if (opened == 0 && PlayerPrefs.HasKey("LevelDone" + NodeCounter) == true)
        {
            Red.gameObject.SetActive(false);
            Green.gameObject.SetActive(true);

            gameObject.GetComponent<Collider2D>().enabled = false;
        }
    }

    public virtual void Selected() //Opening
    {
        // Disabling the collider stops the opened node from being selected again while it is open.
        gameObject.GetComponent<Collider2D>().enabled = false;

        Red.gameObject.SetActive(false);
        ca.gameObject.SetActive(true);

        opened = 1;
    }

    public virtual void Init2() //Closing
    {
        LevelCounter = PlayerPrefs.GetInt("LevelCounter");

        // Reveals Red2 once, guarded by act, for an unfinished closed node whose SubCounter does
        // not exceed progress. For example, SubCounter 4 with LevelCounter 5 is revealed, while
        // SubCounter 6 is not.
        if (PlayerPrefs.HasKey("LevelDone" + NodeCounter) == false && opened == 0 && (SubCounter <= LevelCounter) && (act == false))
        {
            act = true;
            Red2.gameObject.SetActive(true);
        }

        
        // An open node closes through ca's green or red close animation, chosen by whether its
        // level is done.
        if (opened == 1)
        {
			
			if (PlayerPrefs.HasKey("LevelDone" + NodeCounter) == true)
            ca.SendMessage("CloseGreen");
            else
            ca.SendMessage("CloseRed");

            opened = 0;
        }
    }
        }
