/*
 * A grid module that sends an "RP" message to whatever object sits under its PointGizmo. Activate
 * checks that spot. If it finds an object, Update moves the Pointer out, waits, sends RP, spawns
 * an effect and brings the Pointer back. If it finds none, only a short delay and the effect run.
 * Both paths finish by sending StartSeq to the "Main Camera" object. Switch puts the module on
 * standby, which ends any pending cycle at once.
 */
using UnityEngine;

[System.Serializable]
public class RPModule : MonoBehaviour
{
    
	/// <summary>
	/// Passed as layerMask to Physics2D.OverlapPoint: grid for the cell under the module, obj for
	/// the target object.
	/// </summary>
	int grid = 256;
	int obj = 512;

	public Collider2D cell;
	public Collider2D gridCell;
	
	public Transform Order;
	
	public Transform PointGizmo;         // Гизмо поинтера
	
	public Transform Select;             // Спрайт выделения
	public Transform Error;              // Спрайт ошибки.
    public Transform Standby;

    public Transform ActivateFX;

    public Transform Pointer;            // Поинтер
	public Transform PointerStart;         // Линия сенсора.
    public int orderCounter;

    public GameObject[] Objects;

    public float timer;
    public bool rp;
	public bool activate;
	public bool activate2;
    public bool switchOff;
    public bool PointerMoveBack;

    /// <summary>
    /// The order number becomes the count of all "Obj"-tagged objects in the scene.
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
        gridCell = Physics2D.OverlapPoint(gameObject.transform.position, grid);
        gridCell.tag = "UsedCell";
	}

    // Update is called once per frame
    public virtual void Update()
    {

        if (!switchOff)
		{
            if (activate && Var.speed != 0)
            {
                if (!PointerMoveBack)
                {
                    // Half of Var.speed per second: with Var.speed 2 and a smoothDeltaTime of
                    // 0.02, the step is 0.02 units per frame.
                    Pointer.position = Vector2.MoveTowards(Pointer.position, new Vector2(PointGizmo.position.x, PointGizmo.position.y), Time.smoothDeltaTime * Var.speed / 2);
                }

                // After reaching the gizmo, the pointer waits 0.4 s before acting. The rp flag
                // makes the message fire only once per Activate.
                if (!PointerMoveBack && Pointer.position == (Vector3)new Vector2(PointGizmo.position.x, PointGizmo.position.y))
                {
                    timer += Time.deltaTime;

                    if (timer > 0.4f)
                    {

                        if (rp)
                        {
                            // Goes to the grabbed collider's GameObject; a PushPull there, for
                            // example, swaps red and green.
                            cell.SendMessage("RP");
                            rp = false;
                            Instantiate(ActivateFX, gameObject.transform.position, Quaternion.identity);
                            PointerMoveBack = true;
                            timer = 0;
                            GameObject.Find("Audio").SendMessage("ModSoundPlay", 6);
                        }
                    }
                }
                // The timer was reset when the message was sent, so the pointer waits another 0.4
                // s before returning.
                if (PointerMoveBack)
                {
                    timer += Time.deltaTime;
                    if (timer > 0.4f)
                    {
                        Pointer.position = Vector2.MoveTowards(Pointer.position, new Vector2(PointerStart.position.x, PointerStart.position.y), Time.smoothDeltaTime * Var.speed / 2);
                    }
                }

                // Not gated by PointerMoveBack. It still cannot end the outward trip early,
                // because the move above runs first in the same frame.
                if (Pointer.position == (Vector3)new Vector2(PointerStart.position.x, PointerStart.position.y))
                {
                     activate = false;
                    GameObject.Find("Main Camera").SendMessage("StartSeq");
                    PointerMoveBack = false;
                }

            }
            // The no-target path: after 0.1 s, it plays the effect and reports done, without
            // moving the Pointer.
            if (activate2 && Var.speed != 0)
            {
                timer += Time.deltaTime;
                if (timer > 0.1f)
                {
                    if (rp)
                    {
                        rp = false;
                        Instantiate(ActivateFX, gameObject.transform.position, Quaternion.identity);
                    }
                    activate2 = false;
                    GameObject.Find("Main Camera").SendMessage("StartSeq");
                }
            }
        }
        
	    // && binds tighter than ||, so a switched-off activate cycle ends even at speed 0, while
	    // activate2 also needs nonzero Var.speed.
	    if (switchOff && activate || switchOff && activate2 && Var.speed != 0)
	    {
	        activate = false;
	        activate2 = false;
			GameObject.Find("Main Camera").SendMessage("StartSeq");
	    }
    }
    public virtual void SetOrder(int ord)
    {
        orderCounter = ord;
        Order.GetComponent<TextMesh>().text = string.Empty + orderCounter;
        SendMessage("OrderCount", orderCounter);
    }
    
    public virtual void SetRed()
    {    }

    public virtual void SelectOn() => Select.gameObject.SetActive(true);
    public virtual void SelectOff() => Select.gameObject.SetActive(false);

    public virtual void ErrorOn() => Error.gameObject.SetActive(true);
    public virtual void ErrorOff() => Error.gameObject.SetActive(false);

    public virtual void RP()
    {    }

    public virtual void Switch()
    {

        if (!switchOff)
        {
            activate = false;
            activate2 = false;
            switchOff = true;
            Standby.gameObject.SetActive(true);
        }
        else if (switchOff)
        {
            switchOff = false;
            Standby.gameObject.SetActive(false);
        }
    }

    public virtual void Activate()
    {
        timer = 0;
        rp = true;
        // Only one of activate and activate2 is set, chosen by whether an object lies under
        // PointGizmo.
        cell = Physics2D.OverlapPoint(new Vector2(PointGizmo.position.x, PointGizmo.position.y), obj);
        if (cell != null)
        {
            activate = true;
        }
        if (cell == null)
        {
            activate2 = true;
        }
        PointerMoveBack = false;
    }

    /// <summary>
    /// The collision flag is static and shared across modules; the error sprite marks this module
    /// as the one hit.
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
