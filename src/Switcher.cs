    /*
     * Runs a switch module that, when activated, either counts down or sends Switch to the object
     * under its PointGizmo. Activate looks up that object and arms activate if one is found, or
     * activate2 if none is. While Var.speed is non-zero, Update then waits about 0.4 s, in one
     * case animates the Pointer out to the gizmo and back, decrements switchCount and sends
     * StartSeq to the main camera. switchCount and switchCountMax form a cycle: the object is
     * switched only when the count has reached zero, and a negative count is reset to the maximum
     * on the next activation.
     */
    using System;
    using Boo.Lang.Runtime;
    using UnityEngine;

    [Serializable]
    public class Switcher : MonoBehaviour
    {
        public Sprite redSprite;

        public Sprite greenSprite;

        public Transform bodySprite;

        private int grid;

        private int obj;

        /// <summary>
        /// The object found under PointGizmo by Activate; the zero-count branch of Update sends
        /// Switch to it.
        /// </summary>
        public Collider2D cell;

        public Collider2D gridCell;

        public Transform Order;

        public Transform PointGizmo;

        public Transform Select;

        public Transform Error;

        public Transform Standby;

        public Transform ActivateFX;

        public Transform Pointer;

        public Transform PointerStart;

        public Transform switchCounter;

        public int orderCounter;

        public GameObject[] Objects;

        /// <summary>
        /// Set by Activate so the next Update refreshes the counter text and body colour before the
        /// activation runs.
        /// </summary>
        public bool c;

        public bool activate;

        public bool activate2;

        public bool switchOff;

        public bool rp;

        /// <summary>
        /// One-shot guard set by Activate so that the effect and the Switch message fire once per
        /// activation, even though the timer branches run on many frames.
        /// </summary>
        public bool sw;

        /// <summary>
        /// True while the Pointer is returning from the gizmo to PointerStart.
        /// </summary>
        public bool PointerMoveBack;

        public float timer;

        /// <summary>
        /// Remaining count; the body is red at zero and green above it.
        /// </summary>
        public int switchCount;

        public int switchCountMax;

        public Switcher()
        {
            this.grid = 256;
            this.obj = 512;
        }

        /// <summary>
        /// Sets the order number to the count of GameObjects tagged Obj, shows it and broadcasts it
        /// as OrderCount.
        /// </summary>
        public virtual void DropCount()
        {
            this.Objects = GameObject.FindGameObjectsWithTag("Obj");
            this.orderCounter = this.Objects.Length;
            this.Order.GetComponent<TextMesh>().text = RuntimeServices.op_Addition(string.Empty, this.orderCounter);
            this.orderCounter = this.Objects.Length;
            SendMessage("OrderCount", this.orderCounter);
        }

        /// <summary>
        /// Requires a grid collider under the module; that collider is retagged UsedCell.
        /// </summary>
        public virtual void Start()
        {
            this.gridCell = Physics2D.OverlapPoint(gameObject.transform.position, this.grid);
            this.gridCell.tag = "UsedCell";
        }

        public virtual void Update()
        {
            // An RP request is forwarded to whatever object lies under the gizmo on the next
            // frame, even on standby, and is then cleared.
            if (this.rp)
            {
                this.cell = Physics2D.OverlapPoint(new Vector2(this.PointGizmo.position.x, this.PointGizmo.position.y), this.obj);
                if (this.cell != null)
                {
                    this.cell.SendMessage("RP");
                }
                this.rp = false;
            }
            if (!this.switchOff)
            {
                if (this.c)
                {
                    // Wraps the cycle: the switching activation leaves the count at -1, and the
                    // next activation restores it to switchCountMax. Example with a maximum of 2:
                    // activations see 2, then 1, then 0 (which switches the object), and then -1
                    // is reset to 2.
                    if (this.switchCount < 0)
                    {
                        this.switchCount = this.switchCountMax;
                    }
                    this.switchCounter.GetComponent<TextMesh>().text = RuntimeServices.op_Addition(string.Empty, this.switchCount);
                    if (this.switchCount == 0)
                    {
                        this.bodySprite.GetComponent<SpriteRenderer>().sprite = this.redSprite;
                    }
                    if (this.switchCount > 0)
                    {
                        this.bodySprite.GetComponent<SpriteRenderer>().sprite = this.greenSprite;
                    }
                    this.c = false;
                }
                // With an object present and a count of zero, the Pointer travels to the gizmo at
                // Var.speed / 2 units per second, pauses, switches the object, pauses again and
                // travels back.
                if (this.activate && this.switchCount == 0 && Var.speed != 0)
                {
                    if (!this.PointerMoveBack)
                    {
                        this.Pointer.position = Vector2.MoveTowards(this.Pointer.position, new Vector2(this.PointGizmo.position.x, this.PointGizmo.position.y), Time.smoothDeltaTime * Var.speed / 2);
                    }
                    // MoveTowards lands exactly on its target, so this equality becomes true on
                    // the arrival frame; the timer must then exceed 0.4 s before the Switch
                    // message and sound 7 are sent.
                    if (!this.PointerMoveBack && this.Pointer.position == ((Vector3) (new Vector2(this.PointGizmo.position.x, this.PointGizmo.position.y))))
                    {
                        this.timer += Time.deltaTime;
                        if (this.timer > 0.4f)
                        {
                            if (this.sw)
                            {
                                this.sw = false;
                                this.cell.SendMessage("Switch");
                                Instantiate(this.ActivateFX, gameObject.transform.position, Quaternion.identity);
                                this.PointerMoveBack = true;
                                // The timer restarts so that the return trip also waits 0.4 s.
                                this.timer = 0;
                                GameObject.Find("Audio").SendMessage("ModSoundPlay", 7);
                            }
                        }
                    }
                    if (this.PointerMoveBack)
                    {
                        this.timer += Time.deltaTime;
                        if (this.timer > 0.4f)
                        {
                            this.Pointer.position = Vector2.MoveTowards(this.Pointer.position, new Vector2(this.PointerStart.position.x, this.PointerStart.position.y), Time.smoothDeltaTime * Var.speed / 2);
                        }
                    }
                    // The outward move above runs first in the same frame, so the Pointer has
                    // already left PointerStart when this check runs at the start of the trip.
                    // Once the Pointer is back, the activation ends and the count drops from 0 to
                    // -1.
                    if (this.Pointer.position == ((Vector3) (new Vector2(this.PointerStart.position.x, this.PointerStart.position.y))))
                    {
                        this.activate = false;
                        GameObject.Find("Main Camera").SendMessage("StartSeq");
                        this.switchCount--;
                        this.PointerMoveBack = false;
                    }
                }
                // A positive count only waits 0.4 s, plays the effect and decrements; the object
                // is not switched.
                if (this.activate && this.switchCount > 0 && Var.speed != 0)
                {
                    this.timer += Time.deltaTime;
                    if (this.timer > 0.4f)
                    {
                        if (this.sw)
                        {
                            this.sw = false;
                            Instantiate(this.ActivateFX, gameObject.transform.position, Quaternion.identity);
                        }
                        this.activate = false;
                        GameObject.Find("Main Camera").SendMessage("StartSeq");
                        this.switchCount--;
                    }
                }
                // With no object under the gizmo, the activation waits 0.4 s and decrements the
                // count without checking its value, so a count of zero also becomes -1 here.
                if (this.activate2 && Var.speed != 0)
                {
                    this.timer += Time.deltaTime;
                    if (this.timer > 0.4f)
                    {
                        if (this.sw)
                        {
                            this.sw = false;
                            Instantiate(this.ActivateFX, gameObject.transform.position, Quaternion.identity);
                        }
                        this.activate2 = false;
                        GameObject.Find("Main Camera").SendMessage("StartSeq");
                        this.switchCount--;
                    }
                }
            }
            // An activation that arrives while on standby is consumed at once, and control passes
            // on with StartSeq.
            if (this.switchOff && this.activate && Var.speed != 0 || this.switchOff && this.activate2 && Var.speed != 0)
            {
                this.activate = false;
                this.activate2 = false;
                GameObject.Find("Main Camera").SendMessage("StartSeq");
            }
        }

        /// <summary>
        /// Always resets the timer and arms the one-shot guard; exactly one of activate and
        /// activate2 is set, depending on whether an object lies under the gizmo.
        /// </summary>
        public virtual void Activate()
        {
            this.timer = 0;
            this.sw = true;
            this.cell = Physics2D.OverlapPoint(new Vector2(this.PointGizmo.position.x, this.PointGizmo.position.y), this.obj);
            if (this.cell != null)
            {
                this.activate = true;
            }
            if (this.cell == null)
            {
                this.activate2 = true;
            }
            this.c = true;
        }

        public virtual void SetOrder(int ord)
        {
            this.orderCounter = ord;
            this.Order.GetComponent<TextMesh>().text = RuntimeServices.op_Addition(string.Empty, this.orderCounter);
            SendMessage("OrderCount", this.orderCounter);
        }

        /// <summary>
        /// Sets the cycle length and restarts the count at that value, updating colour and text
        /// immediately; a negative count gets neither colour.
        /// </summary>
        public virtual void SetCountMax(int count)
        {
            this.switchCountMax = count;
            this.switchCount = this.switchCountMax;
            if (this.switchCount == 0)
            {
                this.bodySprite.GetComponent<SpriteRenderer>().sprite = this.redSprite;
            }
            if (this.switchCount > 0)
            {
                this.bodySprite.GetComponent<SpriteRenderer>().sprite = this.greenSprite;
            }
            this.switchCounter.GetComponent<TextMesh>().text = RuntimeServices.op_Addition(string.Empty, this.switchCount);
        }

        public virtual void SetRed()
        {
        }

        public virtual void SelectOn()
        {
            this.Select.gameObject.SetActive(true);
        }

        public virtual void SelectOff()
        {
            this.Select.gameObject.SetActive(false);
        }

        public virtual void ErrorOn()
        {
            this.Error.gameObject.SetActive(true);
        }

        public virtual void ErrorOff()
        {
            this.Error.gameObject.SetActive(false);
        }

        /// <summary>
        /// Queues an RP forward for the next Update.
        /// </summary>
        public virtual void RP()
        {
            this.rp = true;
        }

        /// <summary>
        /// Toggles standby; going off drops any pending activation.
        /// </summary>
        public virtual void Switch()
        {
            if (!this.switchOff)
            {
                this.activate = false;
                this.activate2 = false;
                this.switchOff = true;
                this.Standby.gameObject.SetActive(true);
            }
            else
            {
                if (this.switchOff)
                {
                    this.switchOff = false;
                    this.Standby.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Tags Obj, Block or Unit set Var.collision and show the error marker.
        /// </summary>
        public virtual void OnTriggerEnter2D(Collider2D coll)
        {
            if (coll.tag == "Obj" || coll.tag == "Block" || coll.tag == "Unit")
            {
                MonoBehaviour.print("Collision!!!");
                Var.collision = true;
                this.ErrorOn();
            }
        }
    }
