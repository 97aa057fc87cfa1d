/*
 * A grid module that can grab the object in front of it with an extending pointer and carry it one
 * step right (red) or left (green). Activate chooses the phase: it extends the pointer when an
 * object lies under PointerGizmo, or moves the module at once when nothing is there. Update then
 * runs the phases in order: pointer out, module move, drop and snap the object to a grid cell,
 * pointer back. At the end it sends StartSeq to "Main Camera". Motion speed and a
 * halt-on-collision flag come from the shared static Var.
 */
using UnityEngine;

[System.Serializable]
public class Mover : MonoBehaviour
{
    int grid;
    int obj;

    LineRenderer lineRenderer;

    public Transform red_sprite;
    public Transform green_sprite;

    public Transform PointerStart;
    public Transform PointerFinish;
    public Transform RightGizmo;
    public Transform LeftGizmo;
    public Transform PointerGizmo;

    public Transform Select;
    public Transform Order;
    public Transform Error;
    public Transform Standby;

    public int orderCounter;
    public Vector3 rightPos;
    public Vector3 leftPos;
    public bool onMove;
    public bool red;
    public bool green;
    public bool activate;
    public bool pointerMove, pointerMoveBack;
    public bool moveRight, moveLeft;
    public bool sets;
    public bool switchOff;

    public Collider2D gridCell;
    public Collider2D cell;
    public Collider2D cellPos;
   

    public GameObject[] Objects;

    public float timer;

    /// <summary>
    /// Unity creates MonoBehaviours itself, so the constructor only sets the two layer masks. 256
    /// is 1&lt;&lt;8 and 512 is 1&lt;&lt;9, so grid lookups hit layer 8 only and object lookups hit
    /// layer 9 only.
    /// </summary>
    public Mover()
    {
        grid = 256;
        obj = 512;
    }

    /// <summary>
    /// Counts every object currently tagged "Obj", shows that number on the Order label, and sends
    /// it as OrderCount to the components on this GameObject.
    /// </summary>
    public virtual void DropCount()
    {
        Objects = GameObject.FindGameObjectsWithTag("Obj");

        orderCounter = ((System.Array)Objects).Length;

        Order.GetComponent<TextMesh>().text = string.Empty + orderCounter;

        orderCounter = ((System.Array)Objects).Length;
        SendMessage("OrderCount", orderCounter);
                             
    }

	
	// Use this for initialization
	public virtual void Start () {
        // Marks the grid cell under the module as used. This throws if no layer-8 collider covers
        // the module's position.
        gridCell = Physics2D.OverlapPoint(gameObject.transform.position, grid);
        gridCell.tag = "UsedCell";
        // The pointer line stays hidden until Activate starts a grab.
        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.enabled = false;
    }

    /// <summary>
    /// Runs after Update has moved the pointers, so the drawn line matches this frame's pointer
    /// positions.
    /// </summary>
    public virtual void LateUpdate()
    {
        lineRenderer.SetPosition(0, PointerStart.transform.position);
        lineRenderer.SetPosition(1, PointerFinish.transform.position);
    }
	
	// Update is called once per frame
	public virtual void Update () {

        // In standby none of the movement phases advance.
        if (!switchOff)
        {

            if (pointerMove == true && red == true)
            {

                // MoveTowards moves the pointer by at most smoothDeltaTime * Var.speed per frame
                // and returns the target itself once it is within that step. This is why the
                // equality check below can succeed. The Vector2 target puts z at 0.
                PointerFinish.position = Vector2.MoveTowards(PointerFinish.position, new Vector2(PointerGizmo.position.x, PointerGizmo.position.y), Time.smoothDeltaTime * Var.speed);

                if (PointerFinish.position == (Vector3)new Vector2(PointerGizmo.position.x, PointerGizmo.position.y))
                {
                    pointerMove = false;
                    // Parenting the grabbed object to the pointer tip makes it travel with the
                    // module during the move.
                    cell.transform.parent = PointerFinish.transform;
                    moveRight = true;
                    GameObject.Find("Audio").SendMessage("ModSoundPlay", 2);
                }
            }
            // While Var.collision is true the module stays where it is. The timer, reset in
            // Activate, delays the first step until 0.05 s have passed.
            if (moveRight == true && Var.collision == false)
            {
                timer += Time.deltaTime;
                if (timer > 0.05f)
                transform.position = Vector2.MoveTowards(transform.position, new Vector2(rightPos.x, rightPos.y), Time.smoothDeltaTime * Var.speed);
                if (transform.position == (Vector3)new Vector2(rightPos.x, rightPos.y))
                {
                    moveRight = false;
                    // cell is null when nothing was grabbed, and then there is nothing to release.
                    // A released object tagged "Unit" also receives Collect.
                    if (cell != null)
                    {
                    cell.transform.parent = null;
                    if (cell.tag == "Unit")
                    cell.SendMessage("Collect");
                    }
                    // The module has moved, so the gizmo now lies over a new grid cell. The object
                    // is snapped to that cell's centre, which requires a layer-8 collider under
                    // the gizmo.
                    cellPos = Physics2D.OverlapPoint(new Vector2(PointerGizmo.position.x, PointerGizmo.position.y), grid);
                    if (cell != null)
                    cell.transform.position = cellPos.transform.position;
                    pointerMoveBack = true;
                    GameObject.Find("Audio").SendMessage("ModSoundPlay", 3);
                }
            }
            

            // Mirrors the red branch, except that the module carries the object toward LeftGizmo.
            if (pointerMove == true && green == true)
            {

                PointerFinish.position = Vector2.MoveTowards(PointerFinish.position, new Vector2(PointerGizmo.position.x, PointerGizmo.position.y), Time.smoothDeltaTime * Var.speed);

                if (PointerFinish.position == (Vector3)new Vector2(PointerGizmo.position.x, PointerGizmo.position.y))
                {
                    pointerMove = false;
                    cell.transform.parent = PointerFinish.transform;
                    moveLeft = true;
                    GameObject.Find("Audio").SendMessage("ModSoundPlay", 2);
                }
            }
            if (moveLeft == true && Var.collision == false)
            {
                
                timer += Time.deltaTime;
                if (timer > 0.05f)
                transform.position = Vector2.MoveTowards(transform.position, new Vector2(leftPos.x, leftPos.y), Time.smoothDeltaTime * Var.speed);
                if (transform.position == (Vector3)new Vector2(leftPos.x, leftPos.y))
                {
                    moveLeft = false;
                    if (cell != null)
                    {
                    cell.transform.parent = null;
                    if (cell.tag == "Unit")
                    cell.SendMessage("Collect");
                    }
                    cellPos = Physics2D.OverlapPoint(new Vector2(PointerGizmo.position.x, PointerGizmo.position.y), grid);
                    if (cell != null)
                    cell.transform.position = cellPos.transform.position;
                    pointerMoveBack = true;
                    GameObject.Find("Audio").SendMessage("ModSoundPlay", 3);
                }
            }

            // This branch also runs after a move with nothing grabbed. If PointerFinish already
            // sits at PointerStart it completes in the same frame, and StartSeq is sent exactly
            // once per activation.
            if (pointerMoveBack == true)
            {
                PointerFinish.position = Vector2.MoveTowards(PointerFinish.position, new Vector2(PointerStart.position.x, PointerStart.position.y), Time.smoothDeltaTime * Var.speed);

                if (PointerFinish.position == (Vector3)new Vector2(PointerStart.position.x, PointerStart.position.y))
                {
                    lineRenderer.enabled = false;
                    pointerMoveBack = false;
                    PointerStart.gameObject.SetActive(false);
                    PointerFinish.gameObject.SetActive(false);
                    activate = false;
                    GameObject.Find("Main Camera").SendMessage("StartSeq");
                }
            }

        }

        // A switched-off module still has activate set by Activate. The module is not moved;
        // StartSeq is sent once Var.speed is nonzero, so the sequence passes on without waiting on
        // this module.
        if (switchOff == true && activate == true)
        {
            if (Var.speed != 0)
            {
                activate = false;
                GameObject.Find("Main Camera").SendMessage("StartSeq");
            }
        }

        
        
	}

    /// <summary>
    /// Resets the move delay timer and picks the phase from the current colour. SetRed and SetGreen
    /// keep red and green mutually exclusive, so at most one branch runs.
    /// </summary>
    public virtual void Activate()
    {
        timer = 0;
        if (!switchOff)
        {
            if (red == true)
            {
                // Looks for a layer-9 object under the gizmo. Only such an object is grabbed.
                cell = Physics2D.OverlapPoint(new Vector2(PointerGizmo.position.x, PointerGizmo.position.y), obj);


                
                if (cell != null)
                {
                    rightPos = RightGizmo.position;
                    lineRenderer.enabled = true;
                    PointerStart.gameObject.SetActive(true);
                    PointerFinish.gameObject.SetActive(true);
                    pointerMove = true;
                    cellPos = Physics2D.OverlapPoint(new Vector2(PointerGizmo.position.x, PointerGizmo.position.y), grid);
                   
                }

                // With nothing to grab, the pointer phases are skipped and the module moves
                // straight away.
                if (cell == null)
                {
                    rightPos = RightGizmo.position;
                    moveRight = true;
                }
            }

            if(green == true)
            {
                cell = Physics2D.OverlapPoint(new Vector2(PointerGizmo.position.x, PointerGizmo.position.y), obj);




                if (cell != null)
                {
                    leftPos = LeftGizmo.position;
                    lineRenderer.enabled = true;
                    PointerStart.gameObject.SetActive(true);
                    PointerFinish.gameObject.SetActive(true);
                    pointerMove = true;
                    cellPos = Physics2D.OverlapPoint(new Vector2(PointerGizmo.position.x, PointerGizmo.position.y), grid);

                }

                if (cell == null)
                {
                    leftPos = LeftGizmo.position;
                    moveLeft = true;
                }
            }
        }
       

        // This is set even in standby, which is the condition the standby branch in Update waits
        // for.
        activate = true;
    }

	

    public virtual void SetRed()
    {
        red = true;
        green = false;
        red_sprite.gameObject.SetActive(true);
        green_sprite.gameObject.SetActive(false);
    }

    public virtual void SetGreen()
    {
        red = false;
        green = true;
        red_sprite.gameObject.SetActive(false);
        green_sprite.gameObject.SetActive(true);
    }

    /// <summary>
    /// Flips the colour. Clearing sets in the first branch stops the second branch from flipping it
    /// back within the same call: red becomes green and stays green.
    /// </summary>
    public virtual void RP()
    {
        sets = true;

        if (red == true && sets == true)
        {
            sets = false;
            SetGreen();
        }

        if (green == true && sets == true)
        {
            sets = false;
            SetRed();
        }
    }

    /// <summary>
    /// Shows the given order on the label and forwards it as OrderCount to this GameObject's
    /// components.
    /// </summary>
    public virtual void SetOrder(int ord)
    {
        orderCounter = ord;
        Order.GetComponent<TextMesh>().text = string.Empty + orderCounter;
        SendMessage("OrderCount", orderCounter);
    }
	
    public virtual void SelectOn()
    {
        Select.gameObject.SetActive(true);
    }

    public virtual void SelectOff()
    {
        Select.gameObject.SetActive(false);
    }

    public virtual void ErrorOn()
    {
        Error.gameObject.SetActive(true);
    }

    public virtual void ErrorOff()
    {
        Error.gameObject.SetActive(false);
    }

    /// <summary>
    /// Entering standby clears activate, so no StartSeq is sent on this module's behalf until it is
    /// activated again.
    /// </summary>
    public virtual void Switch()
    {
        if (!switchOff)
        {
            activate = false;
            switchOff = true;
            Standby.gameObject.SetActive(true);
        }
        else if (switchOff == true)
        {
            switchOff = false;
            Standby.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A trigger contact with an Obj, Block or Unit sets the static Var.collision, which halts the
    /// move step of every Mover because they all read the same flag. This class never clears it.
    /// </summary>
    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == ("Obj") || coll.tag == ("Block") || coll.tag == ("Unit"))
        {
            print("Collision!!!");
            Var.collision = true;
            ErrorOn();
        }
    }
        }
