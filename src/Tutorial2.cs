/*
 * Runs the PushPull tutorial as a numbered sequence of steps, with tapCount (0 to 12) as the only
 * progress state. DroppedName moves the sequence on when an object is dropped. Update moves it on
 * when a press and release land on the expected target. Each step switches the camera's Drop, Drag
 * and ClickOptions components on or off, hides the current pointing hand and shows the next one.
 * It also sends named messages to scene objects such as OrderCount, Audio and Main Camera.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Tutorial2 : MonoBehaviour
{

    /// <summary>
    /// Single-layer masks for Physics2D.OverlapPoint on layers 8, 9 and 11: grid is queried only at
    /// the positions of hidden blocks, obj for tapped scene objects, icons for menu buttons.
    /// </summary>
    private int grid = (1 << 8);
    private int obj = (1 << 9);
    private int icons = (1 << 11);
    public Collider2D cell;
    public Collider2D cellUp;
    public Collider2D cell2;
    public Collider2D cellUp2;
    public Vector3 pos;
    public Transform OrderCount;
    public Transform handDropPush1;
    public Transform handDropPush2;
    public Transform handTapPush1;
    public Transform handTapPush2;
    public Transform handTapRP;
    public Transform handTapClose;
    public Transform handTapRotate;
    public Transform handTapSeqMode;
    public Transform handTapPlay;
    public Transform handTapComplete;
    public Transform block1;
    public Transform block2;
    public Transform CellGizmo2;
    public Transform SeqText;
    /// <summary>
    /// Tutorial step counter. Most branches require one exact name and one exact value, then set
    /// the next value, so a right target tapped at the wrong step is ignored.
    /// </summary>
    public int tapCount;

    public virtual void Start()
    {
        // GameObject.Find returns null when nothing active has that name, so AllMenu and Main
        // Camera must exist and be active when Start runs.
        OrderCount = GameObject.Find("AllMenu").GetComponent<AllMenu>().OrderCountPref;
        // Only dropping is allowed at first, because step 0 waits for DroppedName to report a
        // PushPull.
        GameObject.Find("Main Camera").GetComponent<Drop>().enabled = true;
        GameObject.Find("Main Camera").GetComponent<Drag>().enabled = false;
        GameObject.Find("Main Camera").GetComponent<ClickOptions>().enabled = false;
        handDropPush1.gameObject.SetActive(true);
        tapCount = 0;
    }

    public virtual void Update()
    {
        // On press, the collider under the pointer on each of the two layers is stored. The
        // release below compares against these, so a tap counts only if press and release hit the
        // same target.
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
            // Names are compared, not collider identity, so two distinct objects with the same
            // name also count as one tap.
            if(cell != null && cellUp != null && cell.name == cellUp.name)
            {
                // Step 1 → 2: the dropped PushPull is selected. OrderCount is shown and linked to
                // it, the icon bar is hidden if present, and the RP hand appears.
                if(cell.name == "PushPull" && tapCount == 1)
                {
                    handTapPush1.gameObject.SetActive(false);
                    tapCount = 2;
                    OrderCount.gameObject.SetActive(true);
                    if(GameObject.Find("objectIcons")) GameObject.Find("objectIcons").gameObject.SetActive(false);
                    GameObject.Find("OrderCount").SendMessage("Link", cell.transform);
                    cell.SendMessage("SelectOn");
                    handTapRP.gameObject.SetActive(true);
                    GameObject.Find("Audio").SendMessage("SelectPlay");
                }
                // Step 5 → 6 repeats the step-1 selection for the second PushPull, but shows
                // SeqText instead of the RP hand.
                if(cell.name == "PushPull" && tapCount == 5)
                {
                    handTapPush2.gameObject.SetActive(false);
                    tapCount = 6;
                    OrderCount.gameObject.SetActive(true);
                    if(GameObject.Find("objectIcons")) GameObject.Find("objectIcons").gameObject.SetActive(false);
                    GameObject.Find("OrderCount").SendMessage("Link", cell.transform);
                    cell.SendMessage("SelectOn");
                    SeqText.gameObject.SetActive(true);
                    GameObject.Find("Audio").SendMessage("SelectPlay");
                }
            }
            // One release advances at most one step. Branches that share a name (PushPull, done)
            // need counts that no earlier branch in the same pass produces: 1→2 never reaches 5,
            // and 3→4 never reaches 8.
            if(cell2 != null && cellUp2 != null && cell2.name == cellUp2.name)
            {
                if(cell2.name == "RP" && tapCount == 2)
                {
                    GameObject.Find("OrderCount").SendMessage("RP");
                    handTapRP.gameObject.SetActive(false);
                    tapCount = 3;
                    handTapClose.gameObject.SetActive(true);
                }
                // Step 3 → 4 closes the order panel and removes block1. It then re-enables Drop
                // and disables the collider of the object found by the name PushPull, then shows
                // the second drop hand.
                if(cell2.name == "done" && tapCount == 3)
                {
                    handTapClose.gameObject.SetActive(false);
                    GameObject.Find("AllMenu").GetComponent<AllMenu>().iconPref.gameObject.SetActive(true);
                    OrderCount.SendMessage("Done");
                    tapCount = 4;
                    block1.gameObject.SetActive(false);
                    CellGizmo2.gameObject.SetActive(true);
                    // block1 is already inactive, but its position can still be read, so the grid
                    // cell it covered is found and tagged UnusedCell.
                    Collider2D x = Physics2D.OverlapPoint(block1.transform.position, grid);
                    x.tag = "UnusedCell";
                    GameObject.Find("Main Camera").GetComponent<Drop>().enabled = true;
                    GameObject.Find("PushPull").GetComponent<Collider2D>().enabled = false;
                    handDropPush2.gameObject.SetActive(true);
                }
                // Step 7 → 8; the SeqText branch below covers 6 → 7, and their names differ, so
                // order between them does not matter.
                if(cell2.name == "rot_Left" && tapCount == 7)
                {
                    tapCount = 8;
                    handTapRotate.gameObject.SetActive(false);
                    GameObject.Find("OrderCount").SendMessage("RotLeft");
                    handTapClose.gameObject.SetActive(true);
                }
                if(cell2.name == "SeqText" && tapCount == 6)
                {
                    SeqText.gameObject.SetActive(false);
                    tapCount = 7;
                    handTapRotate.gameObject.SetActive(true);
                }
                // Step 8 → 9 does the same for block2 as step 3 did for block1, but leaves Drop
                // disabled and points to the sequence-mode button.
                if(cell2.name == "done" && tapCount == 8)
                {
                    handTapClose.gameObject.SetActive(false);
                    GameObject.Find("AllMenu").GetComponent<AllMenu>().iconPref.gameObject.SetActive(true);
                    OrderCount.SendMessage("Done");
                    tapCount = 9;
                    block2.gameObject.SetActive(false);
                    CellGizmo2.gameObject.SetActive(true);
                    Collider2D x = Physics2D.OverlapPoint(block2.transform.position, grid);
                    x.tag = "UnusedCell";
                    GameObject.Find("Main Camera").GetComponent<Drop>().enabled = false;
                    handTapSeqMode.gameObject.SetActive(true);
                }
                if(cell2.name == "simulate" && tapCount == 9)
                {
                    tapCount = 10;
                    // Var holds shared static flags. simulate is set before the camera is told to
                    // switch modes.
                    Var.simulate = true;
                    GameObject.Find("Main Camera").SendMessage("SimulateMode");
                    handTapSeqMode.gameObject.SetActive(false);
                    handTapPlay.gameObject.SetActive(true);
                    GameObject.Find("Audio").SendMessage("BrowseMenuPlay");
                }
                if(cell2.name == "play" && tapCount == 10)
                {
                    tapCount = 11;
                    // nextStep is raised only when step mode is on; speed becomes 2 either way.
                    if(Var.step) Var.nextStep = true;
                    Var.speed = 2;
                    handTapPlay.gameObject.SetActive(false);
                    GameObject.Find("SimulateMenu").SendMessage("Play1Active");
                    GameObject.Find("Audio").SendMessage("PlayPlay");
                }
                if(cell2.name == "CompleteAlert" && tapCount == 11)
                {
                    tapCount = 12;
                    GameObject.Find("Main Camera").SendMessage("CompleteLevel");
                    handTapComplete.gameObject.SetActive(false);
                }
                // Has no step check, so this window can be closed at any point, and it leaves Drag
                // disabled.
                if(cell2.name == "tutorPushPull")
                {
                    cell2.gameObject.SetActive(false);
                    GameObject.Find("Main Camera").GetComponent<Drag>().enabled = false;
                    GameObject.Find("Audio").SendMessage("CloseWindowPlay");
                }
            }
        }
    }

    /// <summary>
    /// Unity runs this iterator as a coroutine, which lets step 4 → 5 pause for a frame. Only the
    /// PushPull name at step 0 or 4 and CompleteAlert at any step have an effect.
    /// </summary>
    public virtual IEnumerator DroppedName(string n)
    {
        // Step 0 → 1: after the first drop, all three camera input components are turned off so
        // only the tap hint can be followed.
        if(n == "PushPull" && tapCount == 0)
        {
            tapCount = 1;
            GameObject.Find("Main Camera").GetComponent<Drop>().enabled = false;
            GameObject.Find("Main Camera").GetComponent<Drag>().enabled = false;
            GameObject.Find("Main Camera").GetComponent<ClickOptions>().enabled = false;
            handDropPush1.gameObject.SetActive(false);
            handTapPush1.gameObject.SetActive(true);
        }
        if(n == "PushPull" && tapCount == 4)
        {
            tapCount = 5;
            handDropPush2.gameObject.SetActive(false);
            handTapPush2.gameObject.SetActive(true);
            // The input lock for the second drop is applied one frame later, so the camera
            // components stay enabled for the rest of the current frame.
            yield return null;
            GameObject.Find("Main Camera").GetComponent<Drop>().enabled = false;
            GameObject.Find("Main Camera").GetComponent<Drag>().enabled = false;
            GameObject.Find("Main Camera").GetComponent<ClickOptions>().enabled = false;
        }
        // Shown regardless of tapCount; the matching tap in Update acts only at step 11.
        if(n == "CompleteAlert") handTapComplete.gameObject.SetActive(true);
    }

    public virtual void Main()
    {
    }

}
