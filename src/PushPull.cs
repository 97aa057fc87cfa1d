/*
 * A grid module that grabs an object at one gizmo and carries it to the other gizmo, then retracts
 * its pointer. Which way it carries depends on its red or green setting. Activate starts a cycle.
 * Update then runs it as a chain of bool flags (reach, carry, return) that hand off to one
 * another. When the pointer is back home, it sends StartSeq to the "Main Camera" object. The
 * static Var.collision flag, set by any trigger hit, freezes the carry step. Var.speed of 0
 * freezes the return step.
 */
using UnityEngine;

[System.Serializable]
public class PushPull : MonoBehaviour
{
	LineRenderer lineRenderer;

	/// <summary>
	/// Both values are passed as the layerMask argument of Physics2D.OverlapPoint, so they pick the
	/// physics layers searched for grid cells and for movable objects.
	/// </summary>
	int grid = 256;
	int obj = 512;

	public Transform red_sprite;
	public Transform green_sprite;
	
	public Transform PointerStart;         // Линия сенсора.
	public Transform PointerFinish;

    public Transform PushGizmo;
    public Transform PullGizmo;

	public Transform Select;             // Спрайт выделения
	public Transform Error;              // Спрайт ошибки.
    public Transform Standby;

    public Transform Order;
    public int orderCounter;

    public bool red;
    public bool green;
	public bool activate;
	
    public bool pointerMove;
	public bool pointerMoveBack;
	public bool pointerMoveToPull;
	public bool pointerMoveToPush;

    public bool sets;
	public bool switchOff;

    public Collider2D cell;
	public Collider2D cellPos;
	public Collider2D gridCell;

    public GameObject[] Objects;

    public float timer;

    /// <summary>
    /// The order number becomes the count of every object tagged "Obj" in the scene, not this
    /// module's own position.
    /// </summary>
    public virtual void DropCount() {
        Objects = GameObject.FindGameObjectsWithTag("Obj");
        orderCounter = Objects.Length;
        Order.GetComponent<TextMesh>().text = string.Empty + orderCounter;
        SendMessage("OrderCount", orderCounter);
	}

    // Use this for initialization
    public virtual void Start()
    {
        // Marks the grid cell under the module as taken.
        gridCell = Physics2D.OverlapPoint(gameObject.transform.position, grid);
        gridCell.tag = "UsedCell";
        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.enabled = false;
    }

    public virtual void LateUpdate()
    {
		
		// Runs after Update has moved PointerFinish, so the line shows this frame's positions.
		lineRenderer.SetPosition(0, PointerStart.transform.position);
		lineRenderer.SetPosition(1, PointerFinish.transform.position);

	}
	
	// Update is called once per frame
	public virtual void Update()
    {

        if (!switchOff)
        {
            if (pointerMove && red)
            {
                // With Var.speed 2 and a smoothDeltaTime of 0.02, the step is 0.02 × 2 × 1.5 =
                // 0.06 units per frame. MoveTowards lands exactly on the target on the last step,
                // so the exact equality check below can succeed.
                PointerFinish.position = Vector2.MoveTowards(PointerFinish.position, new Vector2(PushGizmo.position.x, PushGizmo.position.y), Time.smoothDeltaTime * Var.speed * 1.5f);

                if (PointerFinish.position == (Vector3)new Vector2(PushGizmo.position.x, PushGizmo.position.y))
                {
                    pointerMove = false;
                    // Parenting the grabbed collider to the pointer tip makes it travel with the
                    // tip until it is released.
                    cell.transform.parent = PointerFinish.transform;
                    pointerMoveToPull = true;
                    GameObject.Find("Audio").SendMessage("ModSoundPlay", 2);
                }
            }

            // Runs in the same frame that pointerMove hands off. The 0.1 s timer gives a short
            // pause at the grab point before carrying.
            if (pointerMoveToPull && Var.collision == false)
            {
                timer += Time.deltaTime;
                if (timer > 0.1f)
                {
                    PointerFinish.position = Vector2.MoveTowards(PointerFinish.position, new Vector2(PullGizmo.position.x, PullGizmo.position.y), Time.smoothDeltaTime * Var.speed * 1.5f);
                }
                
                if (PointerFinish.position == (Vector3)new Vector2(PullGizmo.position.x, PullGizmo.position.y))
                {
                    pointerMoveToPull = false;
                    cell.transform.parent = null;
                    // Objects tagged "Unit" are told to Collect on release. Every object is then
                    // snapped onto the grid cell found by Activate, removing any drift left by the
                    // pointer.
                    if (cell.tag == "Unit")
                    {
                        cell.SendMessage("Collect");
                    }
                    cell.transform.position = cellPos.transform.position;
                    pointerMoveBack = true;
                    timer = 0;
                    GameObject.Find("Audio").SendMessage("ModSoundPlay", 3);

                }
            }

            // Green mirrors red: it grabs at PullGizmo and carries to PushGizmo.
            if (pointerMove && green)
            {
                PointerFinish.position = Vector2.MoveTowards(PointerFinish.position, new Vector2(PullGizmo.position.x, PullGizmo.position.y), Time.smoothDeltaTime * Var.speed * 1.5f);

                if (PointerFinish.position == (Vector3)new Vector2(PullGizmo.position.x, PullGizmo.position.y))
                {
                    pointerMove = false;
                    cell.transform.parent = PointerFinish.transform;
                    pointerMoveToPush = true;
                    GameObject.Find("Audio").SendMessage("ModSoundPlay", 2);
                }
            }
            if (pointerMoveToPush && Var.collision == false)
            {
                timer += Time.deltaTime;
                if (timer > 0.1f)
                {
                    PointerFinish.position = Vector2.MoveTowards(PointerFinish.position, new Vector2(PushGizmo.position.x, PushGizmo.position.y), Time.smoothDeltaTime * Var.speed * 1.5f);
                }

                    if (PointerFinish.position == (Vector3)new Vector2(PushGizmo.position.x, PushGizmo.position.y))
                {
                    pointerMoveToPush = false;
                    cell.transform.parent = null;
                    if (cell.tag == "Unit")
                    {
                        cell.SendMessage("Collect");
                    }
                    cell.transform.position = cellPos.transform.position;
                    pointerMoveBack = true;
                    timer = 0;
                    GameObject.Find("Audio").SendMessage("ModSoundPlay", 3);

                }
            }
            
            // The timer was reset on release, so this gives its own 0.1 s pause before the tip
            // heads back to PointerStart.
            if (pointerMoveBack && Var.speed != 0)
            { 
                timer += Time.deltaTime;
                
                if (timer > 0.1f)
                {
                    PointerFinish.position = Vector2.MoveTowards(PointerFinish.position, new Vector2(PointerStart.position.x, PointerStart.position.y), Time.smoothDeltaTime * Var.speed * 1.5f);
                }
                
                // If the tip already rests on PointerStart, as when Activate found nothing to
                // grab, this ends the cycle on the first frame with nonzero speed.
                if (PointerFinish.position == (Vector3)new Vector2(PointerStart.position.x, PointerStart.position.y))
                {
                    pointerMoveBack = false;
                    PointerStart.gameObject.SetActive(false);
                    PointerFinish.gameObject.SetActive(false);
                    lineRenderer.enabled = false;
                    activate = false;
                    // Handing control back is the last step of every completed cycle.
                    GameObject.Find("Main Camera").SendMessage("StartSeq");

                }
    
            }

            
        }

        // Activate still sets activate while switched off. This branch then reports the step as
        // done at once, without moving anything.
        if (switchOff && activate && Var.speed != 0)
        {
            activate = false;
            GameObject.Find("Main Camera").SendMessage("StartSeq");
        }
    }
    public virtual void Activate()
    {
        timer = 0;
        if (!switchOff)
        {
            if (red)
            {
                // Only the object layers are searched. cellPos, the drop target, is looked up on
                // the grid layers at the opposite gizmo.
                cell = Physics2D.OverlapPoint(new Vector2(PushGizmo.position.x, PushGizmo.position.y), obj);
                if (cell != null)
                {
                    if (!switchOff)
                    {
                        lineRenderer.enabled = true;
                        PointerStart.gameObject.SetActive(true);
                        PointerFinish.gameObject.SetActive(true);
                    }

                    pointerMove = true;
                    cellPos = Physics2D.OverlapPoint(new Vector2(PullGizmo.position.x, PullGizmo.position.y), grid);
                }

                // With nothing to grab, the pointer stays hidden and the cycle goes straight to
                // the return step.
                if (cell == null)
                {
                    pointerMoveBack = true;
                }
            }

            if (green)
            {
                cell = Physics2D.OverlapPoint(new Vector2(PullGizmo.position.x, PullGizmo.position.y), obj);
                if (cell != null)
                {
                    if (!switchOff)
                    {
                        lineRenderer.enabled = true;
                        PointerStart.gameObject.SetActive(true);
                        PointerFinish.gameObject.SetActive(true);
                    }

                    pointerMove = true;
                    cellPos = Physics2D.OverlapPoint(new Vector2(PushGizmo.position.x, PushGizmo.position.y), grid);
                }

                if (cell == null)
                {
                    pointerMoveBack = true;
                }
            }

        }
        
        // Set even when switched off, so the switch-off branch in Update can answer StartSeq.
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
    public virtual void RP()
    {

        // The sets flag stops the second check from undoing the first. Red becomes green, sets
        // clears, and the green check is then skipped.
        sets = true;
        if (red && sets)
        {
            sets = false;
            SetGreen();
        }
        if(green && sets)
        {
            sets = false;
            SetRed();
        }
    }

    public virtual void SetOrder(int ord)
    {
        orderCounter = ord;
        Order.GetComponent<TextMesh>().text = string.Empty + orderCounter;
        SendMessage("OrderCount", orderCounter);
    }
    
    public virtual void SelectOn() => Select.gameObject.SetActive(true);
    public virtual void SelectOff() => Select.gameObject.SetActive(false);

    public virtual void ErrorOn() => Error.gameObject.SetActive(true);
    public virtual void ErrorOff() => Error.gameObject.SetActive(false);

    public virtual void Switch()
    {

        if (!switchOff)
        {
            activate = false;
            switchOff = true;
            Standby.gameObject.SetActive(true);
        }
        else if (switchOff)
        {
            switchOff = false;
            Standby.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The collision flag is static and shared by all modules. Nothing shown here clears it, so
    /// once set it keeps every carry step stopped.
    /// </summary>
    public virtual void OnTriggerEnter2D(Collider2D coll)
    {   // Если в коллайдер заходит объект, проверяем его тег
        if (coll.tag == "Obj" || coll.tag == "Block" || coll.tag == "Unit")
        {
            print("Collision!!!");
            Var.collision = true;
            ErrorOn();
        }
    }

    public virtual void Main()
    {
    }
}
