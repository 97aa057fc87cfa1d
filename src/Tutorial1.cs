    /*
     * Drives a step-by-step tutorial, with tapCount as the step number. Start turns off the main
     * camera's Drop, Drag and ClickOptions and shows the first hand hint. Each completed tap on an
     * icon, and each DroppedName message, checks the current step; if it matches, the code shows
     * the next hint, toggles input components and advances tapCount. The steps run 0 to 6: pusher
     * icon, tutorial window, PushPull drop, simulate, play, and the CompleteAlert tap, with the
     * CompleteAlert drop only revealing the final hint.
     */
    using System;
    using UnityEngine;

    [Serializable]
    public class Tutorial1 : MonoBehaviour
    {
        /// <summary>
        /// Layer masks for placed objects and for tappable icons.
        /// </summary>
        private int obj;

        private int icons;

        public Collider2D cell;

        public Collider2D cellUp;

        public Collider2D cell2;

        public Collider2D cellUp2;

        public Vector3 pos;

        public Transform handPush;

        public Transform handTapPush;

        public Transform handTapSeqMode;

        public Transform handTapPlay;

        public Transform handTapComplete;

        public int tapCount;

        public Tutorial1()
        {
            this.obj = 512;
            this.icons = 2048;
        }

        public virtual void Start()
        {
            GameObject.Find("Main Camera").GetComponent<Drop>().enabled = false;
            GameObject.Find("Main Camera").GetComponent<Drag>().enabled = false;
            GameObject.Find("Main Camera").GetComponent<ClickOptions>().enabled = false;
            this.handTapPush.gameObject.SetActive(true);
            this.tapCount = 0;
        }

        public virtual void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                this.pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                this.cell = Physics2D.OverlapPoint(this.pos, this.obj);
                this.cell2 = Physics2D.OverlapPoint(this.pos, this.icons);
            }
            if (Input.GetMouseButtonUp(0))
            {
                this.pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                this.cellUp = Physics2D.OverlapPoint(this.pos, this.obj);
                this.cellUp2 = Physics2D.OverlapPoint(this.pos, this.icons);
                // A tap counts only if press and release hit colliders with the same name; a tap
                // on an object is only logged.
                if (this.cell != null && this.cellUp != null && this.cell.name == this.cellUp.name)
                {
                    Debug.Log(this.cell.name);
                }
                if (this.cell2 != null && this.cellUp2 != null && this.cell2.name == this.cellUp2.name)
                {
                    Debug.Log(this.cell2.name);
                    // These ifs are not chained, but each needs its own name, so one tap advances
                    // at most one step; a name tapped at the wrong step does nothing.
                    if (this.cell2.name == "pusher_icon" && this.tapCount == 0)
                    {
                        GameObject.Find("AllTutorials").GetComponent<AllTutorials>().PushPullTutor.gameObject.SetActive(true);
                        this.handTapPush.gameObject.SetActive(false);
                        this.tapCount = 1;
                        GameObject.Find("Audio").SendMessage("TutorPlay");
                    }
                    // Enables dropping so the PushPull piece can be placed, while dragging stays
                    // off; step 3 comes from DroppedName, not from a tap.
                    if (this.cell2.name == "tutorPushPull" && this.tapCount == 1)
                    {
                        this.handPush.gameObject.SetActive(true);
                        this.tapCount = 2;
                        GameObject.Find("Main Camera").GetComponent<Drop>().enabled = true;
                        this.cell2.gameObject.SetActive(false);
                        GameObject.Find("Main Camera").GetComponent<Drag>().enabled = false;
                    }
                    if (this.cell2.name == "simulate" && this.tapCount == 3)
                    {
                        this.tapCount = 4;
                        Var.simulate = true;
                        GameObject.Find("Main Camera").SendMessage("SimulateMode");
                        this.handTapSeqMode.gameObject.SetActive(false);
                        this.handTapPlay.gameObject.SetActive(true);
                        GameObject.Find("Audio").SendMessage("BrowseMenuPlay");
                    }
                    if (this.cell2.name == "play" && this.tapCount == 4)
                    {
                        this.tapCount = 5;
                        if (Var.step)
                        {
                            Var.nextStep = true;
                        }
                        // Starts the run at speed 2; if Var.step is set, Var.nextStep is set as
                        // well.
                        Var.speed = 2;
                        this.handTapPlay.gameObject.SetActive(false);
                        GameObject.Find("SimulateMenu").SendMessage("Play1Active");
                        GameObject.Find("Audio").SendMessage("PlayPlay");
                    }
                    if (this.cell2.name == "CompleteAlert" && this.tapCount == 5)
                    {
                        this.tapCount = 6;
                        GameObject.Find("Main Camera").SendMessage("CompleteLevel");
                        this.handTapComplete.gameObject.SetActive(false);
                    }
                    // Closing the window runs for any step after 0, including the same tap that
                    // just moved step 1 to 2; in that case the window is hidden twice and the
                    // close sound plays.
                    if (this.cell2.name == "tutorPushPull" && this.tapCount > 0)
                    {
                        this.cell2.gameObject.SetActive(false);
                        GameObject.Find("Main Camera").GetComponent<Drag>().enabled = false;
                        GameObject.Find("Audio").SendMessage("CloseWindowPlay");
                    }
                }
            }
        }

        /// <summary>
        /// Receives the name of a dropped item. "PushPull" jumps to step 3 whatever the current
        /// step is and turns off all three input components. "CompleteAlert" only shows the hint
        /// for the final tap and leaves the step unchanged.
        /// </summary>
        public virtual void DroppedName(string n)
        {
            if (n == "PushPull")
            {
                this.tapCount = 3;
                GameObject.Find("Main Camera").GetComponent<Drop>().enabled = false;
                GameObject.Find("Main Camera").GetComponent<Drag>().enabled = false;
                GameObject.Find("Main Camera").GetComponent<ClickOptions>().enabled = false;
                this.handPush.gameObject.SetActive(false);
                this.handTapSeqMode.gameObject.SetActive(true);
            }
            if (n == "CompleteAlert")
            {
                this.handTapComplete.gameObject.SetActive(true);
            }
        }
    }
