/*
 * Runs a one-step tutorial. Start locks all camera input and shows a hand on the rotator icon. A
 * press and release on that icon at step 0 returns Drop, Drag and ClickOptions to the camera and
 * activates RotatorTutor from AllTutorials.
 */
using System;
using UnityEngine;

[Serializable]
public class Tutorial4 : MonoBehaviour
{

    private int grid = (1 << 8);
    private int obj = (1 << 9);
    private int icons = (1 << 11);
    public Collider2D cell;
    public Collider2D cellUp;
    public Collider2D cell2;
    public Collider2D cellUp2;
    public Vector3 pos;
    public Transform OrderCount;
    public Transform handTapRotator;
    public Transform handTapHint;
    public Transform HintText;
    /// <summary>
    /// Only 0 or 1: after the single step, Update matches no branch other than the log line.
    /// </summary>
    public int tapCount;

    public virtual void Start()
    {
        OrderCount = GameObject.Find("AllMenu").GetComponent<AllMenu>().OrderCountPref;
        GameObject.Find("Main Camera").GetComponent<Drop>().enabled = false;
        GameObject.Find("Main Camera").GetComponent<Drag>().enabled = false;
        GameObject.Find("Main Camera").GetComponent<ClickOptions>().enabled = false;
        // With all three camera components disabled, the rotator icon tap is the only action left
        // open.
        handTapRotator.gameObject.SetActive(true);
        tapCount = 0;
    }

    public virtual void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            cell = Physics2D.OverlapPoint(pos, obj);
            cell2 = Physics2D.OverlapPoint(pos, icons);
        }
        if(Input.GetMouseButtonUp(0))
        {
            pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            cellUp = Physics2D.OverlapPoint(pos, obj);
            cellUp2 = Physics2D.OverlapPoint(pos, icons);
            if(cell != null && cellUp != null && cell.name == cellUp.name)
            {
            }
            if(cell2 != null && cellUp2 != null && cell2.name == cellUp2.name)
            {
                // Logs the name of every icon matched by a press and release, at any step.
                Debug.Log(cell2.name);
                // Step 0 → 1 re-enables all three camera components and activates RotatorTutor
                // from AllTutorials, then plays the tutorial sound.
                if(cell2.name == "rotator_icon" && tapCount == 0)
                {
                    GameObject.Find("Main Camera").GetComponent<Drop>().enabled = true;
                    GameObject.Find("Main Camera").GetComponent<Drag>().enabled = true;
                    GameObject.Find("Main Camera").GetComponent<ClickOptions>().enabled = true;
                    GameObject.Find("AllTutorials").GetComponent<AllTutorials>().RotatorTutor.gameObject.SetActive(true);
                    tapCount = 1;
                    handTapRotator.gameObject.SetActive(false);
                    GameObject.Find("Audio").SendMessage("TutorPlay");
                }
            }
        }
    }

    /// <summary>
    /// Accepts drop reports without acting on them.
    /// </summary>
    public virtual void DroppedName(string n)
    {
    }

    public virtual void Main()
    {
    }

}
