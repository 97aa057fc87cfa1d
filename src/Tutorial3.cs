/*
 * Runs the hint tutorial as three steps counted in tapCount. Start locks all camera input and
 * shows the help hand. Update then accepts a press and release on the hint icon, then HintText,
 * then GetHint, each only at its own step. The final step sends HintStart to the object tagged
 * Level.
 */
using System;
using UnityEngine;

[Serializable]
public class Tutorial3 : MonoBehaviour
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
    public Transform handTapHelp;
    public Transform handTapHint;
    public Transform HintText;
    /// <summary>
    /// Step counter from 0 to 3; no branch acts once it reaches 3, apart from closing
    /// tutorPushPull.
    /// </summary>
    public int tapCount;

    public virtual void Start()
    {
        OrderCount = GameObject.Find("AllMenu").GetComponent<AllMenu>().OrderCountPref;
        GameObject.Find("Main Camera").GetComponent<Drop>().enabled = false;
        GameObject.Find("Main Camera").GetComponent<Drag>().enabled = false;
        GameObject.Find("Main Camera").GetComponent<ClickOptions>().enabled = false;
        handTapHelp.gameObject.SetActive(true);
        tapCount = 0;
    }

    public virtual void Update()
    {
        // A tap counts only if press and release hit colliders with the same name on the same
        // layer; the stored colliders persist between presses.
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
            // Taps on scene objects are matched but start no step here.
            if(cell != null && cellUp != null && cell.name == cellUp.name)
            {
            }
            if(cell2 != null && cellUp2 != null && cell2.name == cellUp2.name)
            {
                // Step 1 → 2: checked before the hint branch, but the names differ, so one release
                // still advances only one step.
                if(cell2.name == "HintText" && tapCount == 1)
                {
                    HintText.gameObject.SetActive(false);
                    tapCount = 2;
                    handTapHint.gameObject.SetActive(true);
                }
                // Step 0 → 1 clears simulate and step in the shared Var, refreshes hint points,
                // sends the camera HintCam, and shows HintText.
                if(cell2.name == "hint" && tapCount == 0)
                {
                    handTapHelp.gameObject.SetActive(false);
                    tapCount = 1;
                    Var.simulate = false;
                    Var.step = false;
                    GameObject.Find("HintPointsCounter").SendMessage("SetHintPoints");
                    GameObject.Find("Main Camera").SendMessage("HintCam");
                    HintText.gameObject.SetActive(true);
                }
                // Step 2 → 3 locks input again and starts the hint on the object found by
                // FindWithTag("Level"), then refreshes hint points a second time.
                if(cell2.name == "GetHint" && tapCount == 2)
                {
                    tapCount = 3;
                    GameObject.Find("Main Camera").GetComponent<Drop>().enabled = false;
                    GameObject.Find("Main Camera").GetComponent<Drag>().enabled = false;
                    GameObject.Find("Main Camera").GetComponent<ClickOptions>().enabled = false;
                    GameObject.FindWithTag("Level").SendMessage("HintStart");
                    GameObject.Find("HintPointsCounter").SendMessage("SetHintPoints");
                    handTapHint.gameObject.SetActive(false);
                }
                // Works at any step and leaves Drag disabled.
                if(cell2.name == "tutorPushPull")
                {
                    cell2.gameObject.SetActive(false);
                    GameObject.Find("Main Camera").GetComponent<Drag>().enabled = false;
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
