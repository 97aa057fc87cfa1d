/*
 * A special node that sends EditorCam to "Main Camera" when selected. Init2 makes it visible and
 * clickable only once the saved LevelCounter is above 47.
 */
using UnityEngine;

[System.Serializable]
public class Node49 : MonoBehaviour
{
    public Transform Red;

    public int NodeCounter;
    public int LevelCounter, SubCounter;
    public int opened;

    // Use this for initialization
    public virtual void Start()
    {
    }

    public virtual void Init() //Init
    {
    }

    public virtual void Selected() //Opening
    {

        GameObject.Find("Main Camera").SendMessage("EditorCam");
    }

    public virtual void Init2() //Closing
    {
        LevelCounter = PlayerPrefs.GetInt("LevelCounter");
        // The threshold is strict, so a LevelCounter of 48 or more unlocks the node.
        if (LevelCounter > 47)
        {
            Red.gameObject.SetActive(true);
            gameObject.GetComponent<Collider2D>().enabled = true;
        }
    }
        }
