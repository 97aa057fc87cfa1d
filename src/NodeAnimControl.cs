/*
 * Plays a node's open and close animations through integer Animator parameters and sends
 * NodeClosePlay to "Audio" when closing. The Finish methods act only when passed 1. After a close
 * they show the static red or green sprite and hide this animated object.
 */
using UnityEngine;

[System.Serializable]
public class NodeAnimControl : MonoBehaviour
{
    public Animator animator;
    public Transform Red;
    public Transform Gray;
    public Transform Green;
    public Transform Node;

    // Use this for initialization
    public virtual void Start()
    {
        // The Animator is fetched in Start, so CloseRed or CloseGreen called before Start would
        // dereference null.
        animator = gameObject.GetComponent<Animator>();
        animator.SetInteger("NodeRedOpen", 0);
        animator.SetInteger("NodeRedClose", 0);
        animator.SetInteger("NodeGreenClose", 0);
    }

    // Update is called once per frame
    public virtual void Update()
    {
    }

    /// <summary>
    /// Clears the other two parameters so that only NodeRedClose is 1.
    /// </summary>
    public virtual void CloseRed()
    {
        animator.SetInteger("NodeGreenClose", 0);
        animator.SetInteger("NodeRedOpen", 0);
        animator.SetInteger("NodeRedClose", 1);
        GameObject.Find("Audio").SendMessage("NodeClosePlay");
    }

    /// <summary>
    /// Sets only NodeGreenClose. The other parameters keep their current values.
    /// </summary>
    public virtual void CloseGreen()
    {
        animator.SetInteger("NodeGreenClose", 1);
        GameObject.Find("Audio").SendMessage("NodeClosePlay");
    }

    public virtual void RedOpenFinish(int f)
    {
        if (f == 1)
        GameObject.Find("Main Camera").SendMessage("EditorCam");

    }

    /// <summary>
    /// A red close re-enables the parent node's collider, undoing Node.Selected, so an unfinished
    /// node can be opened again. A green close leaves the collider off.
    /// </summary>
    public virtual void RedCloseFinish(int f)
    {
        if (f == 1)
        {
            Red.gameObject.SetActive(true);
            gameObject.SetActive(false);

            

            Node.gameObject.GetComponent<Collider2D>().enabled = true;
        }
    }

    public virtual void GreenCloseFinish(int f)
    {
        if (f == 1)
        {
            Green.gameObject.SetActive(true);
            gameObject.SetActive(false);
        }
    }
        }
