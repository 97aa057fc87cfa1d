    /*
     * Runs one swap module on a grid: two marker transforms pick target cells, and when the module
     * is activated it exchanges the objects found under those two cells. SetPointOne and
     * SetPointTwo place the markers and set POactive and PTactive. Activate snapshots the marker
     * positions and raises activate. The next Update with a non-zero Var.speed then performs the
     * swap or flags an error, and on success sends StartSeq to the main camera so the run moves
     * on. Switch puts the module on standby, and in that state Update only consumes an activation
     * and passes control on.
     */
    using System;
    using Boo.Lang.Runtime;
    using UnityEngine;

    [Serializable]
    public class Swapper : MonoBehaviour
    {
        /// <summary>
        /// Layer mask for the grid cells this module sits on, used in the OverlapPoint lookup in
        /// Start.
        /// </summary>
        private int grid;

        /// <summary>
        /// Layer mask for the movable objects that get swapped; OverlapPoint only returns colliders
        /// on layers in this mask.
        /// </summary>
        private int obj;

        /// <summary>
        /// Layer mask checked when placing a marker; a collider on it at the target position blocks
        /// placement.
        /// </summary>
        private int sw_points;

        public Collider2D cell1;

        public Collider2D cell2;

        public Collider2D gridCell;

        public Collider2D cell3;

        public Transform Order;

        public Transform PointOne;

        public Transform PointTwo;

        public Transform Select;

        public Transform Error;

        public Transform Standby;

        public Transform SwapFX;

        public int orderCounter;

        public GameObject[] Objects;

        public float timer;

        /// <summary>
        /// Marker positions captured by Activate; Update swaps using these snapshots rather than
        /// the live marker transforms.
        /// </summary>
        public Vector2 POpos;

        public Vector2 PTpos;

        public int pointOneRot;

        public int pointTwoRot;

        /// <summary>
        /// Sprite name of marker one; the arrow name also makes the swap copy pointOneRot onto the
        /// object moved to this marker.
        /// </summary>
        public string pointOneSprite;

        public string pointTwoSprite;

        public Sprite pointSpriteDefault;

        public Sprite pointSpriteArrow;

        public bool rp;

        public bool activate;

        public bool activate2;

        /// <summary>
        /// When true the module is on standby: Update skips the swap and only clears a pending
        /// activation.
        /// </summary>
        public bool switchOff;

        public bool POactive;

        public bool PTactive;

        /// <summary>
        /// Set when either target is named Unit_W; once set, every later pass through the swap
        /// block moves no object and calls ErrorOn.
        /// </summary>
        public bool error;

        /// <summary>
        /// Layer masks for the grid, the objects and the marker-blocking layer.
        /// </summary>
        public Swapper()
        {
            this.grid = 256;
            this.obj = 512;
            this.sw_points = 32768;
        }

        /// <summary>
        /// Counts every GameObject tagged Obj, shows that count on the Order text and broadcasts it
        /// as OrderCount to this object's components; no tagged objects gives zero.
        /// </summary>
        public virtual void DropCount()
        {
            this.Objects = GameObject.FindGameObjectsWithTag("Obj");
            this.orderCounter = this.Objects.Length;
            // RuntimeServices.op_Addition with an empty string turns the integer into text for the
            // TextMesh.
            this.Order.GetComponent<TextMesh>().text = RuntimeServices.op_Addition(string.Empty, this.orderCounter);
            this.orderCounter = this.Objects.Length;
            SendMessage("OrderCount", this.orderCounter);
        }

        /// <summary>
        /// Precondition: a grid collider must lie under this object's position, or gridCell is null
        /// and setting its tag throws.
        /// </summary>
        public virtual void Start()
        {
            this.gridCell = Physics2D.OverlapPoint(gameObject.transform.position, this.grid);
            this.gridCell.tag = "UsedCell";
        }

        /// <summary>
        /// Handles a pending activation only once Var.speed is non-zero; while it is zero the
        /// activate flag stays set and the work waits for a later frame.
        /// </summary>
        public virtual void Update()
        {
            if (!this.switchOff)
            {
                // A swap happens only when both markers are placed; otherwise the else branch just
                // consumes the activation.
                if (this.POactive && this.PTactive && this.activate)
                {
                    if (this.activate && Var.speed != 0)
                    {
                        // Both targets are looked up before either object moves, so neither lookup
                        // can find an object that was just moved onto that cell.
                        this.cell1 = Physics2D.OverlapPoint(this.POpos, this.obj);
                        if (this.cell1 != null)
                        {
                            // An object named Unit_W cannot be swapped: it flags an error, shows
                            // it on that marker and sets Var.moduleError, and its collider stays
                            // enabled.
                            if (this.cell1.name == "Unit_W")
                            {
                                this.error = true;
                                this.PointOne.SendMessage("ErrorOn");
                                Var.moduleError = true;
                            }
                            else
                            {
                                this.cell1.GetComponent<Collider2D>().enabled = false;
                            }
                        }
                        this.cell2 = Physics2D.OverlapPoint(this.PTpos, this.obj);
                        if (this.cell2 != null)
                        {
                            if (this.cell2.name == "Unit_W")
                            {
                                this.error = true;
                                this.PointTwo.SendMessage("ErrorOn");
                                Var.moduleError = true;
                            }
                            else
                            {
                                this.cell2.GetComponent<Collider2D>().enabled = false;
                            }
                        }
                        // An error on either side blocks both moves, so a half swap cannot happen.
                        // Example: cell1 is an ordinary object and cell2 is Unit_W, so error is
                        // true and neither object moves.
                        if (this.cell1 != null && !this.error)
                        {
                            // The object from marker one goes to marker two; if marker two carries
                            // the arrow sprite name, the object also takes pointTwoRot as its Z
                            // rotation.
                            this.cell1.transform.position = this.PTpos;
                            if (this.pointTwoSprite == "sprites2_31")
                            {
                                this.cell1.transform.rotation = Quaternion.Euler(0, 0, this.pointTwoRot);
                            }
                        }
                        if (this.cell2 != null && !this.error)
                        {
                            // The mirror move: the object from marker two takes marker one's
                            // position and, for the arrow sprite name, pointOneRot.
                            this.cell2.transform.position = this.POpos;
                            if (this.pointOneSprite == "sprites2_31")
                            {
                                this.cell2.transform.rotation = Quaternion.Euler(0, 0, this.pointOneRot);
                            }
                        }
                        // Colliders are re-enabled only after both moves, also when an error kept
                        // them in place.
                        if (this.cell1 != null)
                        {
                            this.cell1.GetComponent<Collider2D>().enabled = true;
                        }
                        if (this.cell2 != null)
                        {
                            this.cell2.GetComponent<Collider2D>().enabled = true;
                        }
                        // On success the activation is consumed, the swap effect spawns at the
                        // module and StartSeq advances the run; sound 5 plays only if at least one
                        // object was found, so swapping two empty cells is silent.
                        if (!this.error)
                        {
                            this.activate = false;
                            Instantiate(this.SwapFX, gameObject.transform.position, Quaternion.identity);
                            GameObject.Find("Main Camera").SendMessage("StartSeq");
                            if (this.cell1 != null || this.cell2 != null)
                            {
                                GameObject.Find("Audio").SendMessage("ModSoundPlay", 5);
                            }
                        }
                        else
                        {
                            // On error activate stays true and StartSeq is not sent, so this block
                            // runs again on each frame and the run does not advance past this
                            // module.
                            this.ErrorOn();
                        }
                    }
                }
                else
                {
                    // With a marker missing, the module only clears activate and hands control
                    // back with StartSeq.
                    if (this.activate && Var.speed != 0)
                    {
                        this.activate = false;
                        GameObject.Find("Main Camera").SendMessage("StartSeq");
                    }
                }
            }
            else
            {
                // On standby an activation is consumed the same way, with no swap.
                if (this.activate && Var.speed != 0)
                {
                    this.activate = false;
                    GameObject.Find("Main Camera").SendMessage("StartSeq");
                }
            }
        }

        /// <summary>
        /// Snapshots both marker positions and arms the swap; the swap itself runs in the next
        /// Update where Var.speed is non-zero.
        /// </summary>
        public virtual void Activate()
        {
            this.POpos = this.PointOne.position;
            this.PTpos = this.PointTwo.position;
            this.timer = 0;
            this.activate = true;
        }

        /// <summary>
        /// Sets the shown order number to ord and broadcasts it as OrderCount, like DropCount but
        /// with a given value.
        /// </summary>
        public virtual void SetOrder(int ord)
        {
            this.orderCounter = ord;
            this.Order.GetComponent<TextMesh>().text = RuntimeServices.op_Addition(string.Empty, this.orderCounter);
            SendMessage("OrderCount", this.orderCounter);
        }

        /// <summary>
        /// Places marker one at pos, unless a collider on the sw_points mask is there or marker two
        /// already holds that position while active.
        /// </summary>
        public virtual void SetPointOne(Vector2 pos)
        {
            this.cell3 = Physics2D.OverlapPoint(pos, this.sw_points);
            this.cell2 = Physics2D.OverlapPoint(pos, this.obj);
            // Accepted when no blocking collider is at pos and either pos differs from marker two
            // or marker two is inactive. Example: marker two sits at (1,2) with PTactive true and
            // pos is (1,2), so both tests fail and the call is ignored; with PTactive false it is
            // accepted. The first test compares only x and y, while the second converts pos to a
            // Vector3 with z zero.
            if (pos != ((Vector2) (this.PointTwo.position)) && this.cell3 == null || this.PointTwo.position == ((Vector3) (pos)) && !this.PTactive && this.cell3 == null)
            {
                this.PointOne.gameObject.SetActive(true);
                this.PointOne.position = pos;
                // The marker gets Set and SetRot messages so its own components receive the
                // position and the angle.
                this.PointOne.SendMessage("Set", pos);
                this.POactive = true;
                this.PointOne.transform.rotation = Quaternion.Euler(0, 0, this.pointOneRot);
                this.PointOne.SendMessage("SetRot", this.pointOneRot);
                // The child SpriteRenderer shows the default or the arrow sprite, chosen by name;
                // any other name leaves the sprite unchanged.
                if (this.pointOneSprite == "sprites2_30")
                {
                    ((this.PointOne.GetComponentInChildren(typeof(SpriteRenderer)) as SpriteRenderer)).sprite = this.pointSpriteDefault;
                }
                if (this.pointOneSprite == "sprites2_31")
                {
                    ((this.PointOne.GetComponentInChildren(typeof(SpriteRenderer)) as SpriteRenderer)).sprite = this.pointSpriteArrow;
                }
            }
        }

        /// <summary>
        /// Same as SetPointOne for marker two, with the roles of the markers swapped; it sets
        /// PTactive.
        /// </summary>
        public virtual void SetPointTwo(Vector2 pos)
        {
            this.cell3 = Physics2D.OverlapPoint(pos, this.sw_points);
            this.cell2 = Physics2D.OverlapPoint(pos, this.obj);
            if (this.PointOne.position != ((Vector3) (pos)) && this.cell3 == null || this.PointOne.position == ((Vector3) (pos)) && !this.POactive && this.cell3 == null)
            {
                this.PointTwo.gameObject.SetActive(true);
                this.PointTwo.position = pos;
                this.PointTwo.SendMessage("Set", pos);
                this.PTactive = true;
                this.PointTwo.transform.rotation = Quaternion.Euler(0, 0, this.pointTwoRot);
                this.PointTwo.SendMessage("SetRot", this.pointTwoRot);
                if (this.pointTwoSprite == "sprites2_30")
                {
                    ((this.PointTwo.GetComponentInChildren(typeof(SpriteRenderer)) as SpriteRenderer)).sprite = this.pointSpriteDefault;
                }
                if (this.pointTwoSprite == "sprites2_31")
                {
                    ((this.PointTwo.GetComponentInChildren(typeof(SpriteRenderer)) as SpriteRenderer)).sprite = this.pointSpriteArrow;
                }
            }
        }

        /// <summary>
        /// Refreshes marker one's position, rotation and sprite, but only when it is already active
        /// and pos differs from marker two's x and y. Unlike SetPointOne, it skips the
        /// blocking-layer check and does not set POactive.
        /// </summary>
        public virtual void SetRotPointOne(Vector2 pos)
        {
            if (pos != ((Vector2) (this.PointTwo.position)) && this.POactive)
            {
                this.PointOne.gameObject.SetActive(true);
                this.PointOne.position = pos;
                this.PointOne.SendMessage("Set", pos);
                this.PointOne.transform.rotation = Quaternion.Euler(0, 0, this.pointOneRot);
                this.PointOne.SendMessage("SetRot", this.pointOneRot);
                if (this.pointOneSprite == "sprites2_30")
                {
                    ((this.PointOne.GetComponentInChildren(typeof(SpriteRenderer)) as SpriteRenderer)).sprite = this.pointSpriteDefault;
                }
                if (this.pointOneSprite == "sprites2_31")
                {
                    ((this.PointOne.GetComponentInChildren(typeof(SpriteRenderer)) as SpriteRenderer)).sprite = this.pointSpriteArrow;
                }
            }
        }

        /// <summary>
        /// Mirror for marker two; here pos is compared as a Vector3 with z zero against marker
        /// one's position.
        /// </summary>
        public virtual void SetRotPointTwo(Vector2 pos)
        {
            if (this.PointOne.position != ((Vector3) (pos)) && this.PTactive)
            {
                this.PointTwo.gameObject.SetActive(true);
                this.PointTwo.position = pos;
                this.PointTwo.SendMessage("Set", pos);
                this.PointTwo.transform.rotation = Quaternion.Euler(0, 0, this.pointTwoRot);
                this.PointTwo.SendMessage("SetRot", this.pointTwoRot);
                if (this.pointTwoSprite == "sprites2_30")
                {
                    ((this.PointTwo.GetComponentInChildren(typeof(SpriteRenderer)) as SpriteRenderer)).sprite = this.pointSpriteDefault;
                }
                if (this.pointTwoSprite == "sprites2_31")
                {
                    ((this.PointTwo.GetComponentInChildren(typeof(SpriteRenderer)) as SpriteRenderer)).sprite = this.pointSpriteArrow;
                }
            }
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

        public virtual void RP()
        {
        }

        /// <summary>
        /// Toggles standby: going off clears both activation flags and shows Standby, and coming
        /// back hides it. Activations received while on standby are consumed by Update.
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
        /// A trigger entered by a collider tagged Obj, Block or Unit sets Var.collision and shows
        /// the error marker; other tags are ignored.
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
