/*
 * Turns its object by 90 degrees about z, clockwise when "red" (minus 90) and counterclockwise
 * when "green" (plus 90), optionally carrying along one object found under PointGizmo. Activate
 * starts a chain of flags that Update runs frame by frame. First pointerMove extends the pointer
 * to the object, then rotate turns the rotator with the object parented to it, then
 * pointerMoveBack retracts the pointer and sends "StartSeq" to "Main Camera". The field timer is
 * shared across these phases. Var.collision and switchOff stop the chain.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {
	
	/// <summary>
	/// Layer mask passed to OverlapPoint when looking up grid cells; obj below is the mask for
	/// movable objects.
	/// </summary>
	int grid = 256;
	int obj = 512;
	public Transform PointerStart;
	public Transform PointerFinish;
	public Transform PointGizmo;
	public Transform RightGizmo;
	public Transform LeftGizmo;
	public Transform Select;
	public Transform Error;
	public Transform Standby;
	public Transform Order;
	public int orderCounter = 0;
	
	public Transform red_sprite;
	public Transform green_sprite;
	
	LineRenderer lineRenderer;
	/// <summary>
	/// Set by every Activate call, and cleared when the sequence finishes or is skipped while
	/// switched off.
	/// </summary>
	public bool activate = false;
	public bool pointerMove = false;
	public bool pointerMoveBack = false;
	public bool rotate = false;
	public bool red = false;
	public bool green = false;
	public bool switchOff = false;
	public float cellCurrentAngle;
	/// <summary>
	/// Start angle of the current turn, captured in Activate; the turn interpolates from here by 90
	/// degrees.
	/// </summary>
	public float currentAngle;
	
	/// <summary>
	/// Normalised turn progress from 0 to 1; reaching exactly 1 completes the turn.
	/// </summary>
	public float time = 0.0f;
	public float rot;
	
	public Collider2D gridCell;
	public Collider2D cell;
	public Collider2D cellPos;
	
	public int posX = 0;
	public int posY = 0;
	
	public GameObject[] Objects;
	
	public bool sets;

	public float timer;
	
	/// <summary>
	/// Counts every object tagged "Obj" and shows the count on Order. It then sends the count as
	/// "OrderCount" to this object's own components.
	/// </summary>
	public void DropCount() {
		Objects = GameObject.FindGameObjectsWithTag("Obj");
		orderCounter = Objects.Length;
		Order.GetComponent<TextMesh>().text = "" + orderCounter;
		SendMessage("OrderCount", orderCounter);
	}
	
	void Start () {
		// Marks the grid cell under the rotator as occupied; a grid collider must exist at this
		// point or the tag assignment fails.
		gridCell = Physics2D.OverlapPoint(transform.position, grid);
		gridCell.tag = "UsedCell";
		currentAngle = transform.rotation.eulerAngles.z; 
		lineRenderer = GetComponent<LineRenderer>();
		lineRenderer.enabled = false;
	}
	
	void LateUpdate() {
		// Runs after Update has moved PointerFinish, so the drawn line matches this frame's
		// pointer positions.
		lineRenderer.SetPosition(0, PointerStart.transform.position);
		lineRenderer.SetPosition(1, PointerFinish.transform.position);
	}

	void Update () {
		if(switchOff==false){
			if(pointerMove==true){
				// MoveTowards returns the target itself once within one step, so the exact
				// equality test below eventually succeeds.
				PointerFinish.position = Vector2.MoveTowards(PointerFinish.position, new Vector2(PointGizmo.position.x, PointGizmo.position.y), Time.smoothDeltaTime*Var.speed);
				if(PointerFinish.position == (Vector3)new Vector2(PointGizmo.position.x, PointGizmo.position.y)){
					// Parenting makes the picked object turn together with the rotator.
					cell.transform.parent = gameObject.transform;
					pointerMove = false;
					rotate = true;
					GameObject.Find("Audio").SendMessage("ModSoundPlay", 2);
				}
			}
			if(pointerMoveBack==true){
				timer+=Time.deltaTime;
				// Short pause before retracting; timer was reset to 0 when the turn ended.
				if(timer>0.1f){
				PointerFinish.position = Vector2.MoveTowards(PointerFinish.position, new Vector2(PointerStart.position.x, PointerStart.position.y), Time.smoothDeltaTime*Var.speed);
				}
				if(PointerFinish.position == (Vector3)new Vector2(PointerStart.position.x, PointerStart.position.y)){
					lineRenderer.enabled = false;
					pointerMoveBack = false;
					PointerStart.gameObject.SetActive(false);
					PointerFinish.gameObject.SetActive(false);
					activate = false;
					GameObject.Find("Main Camera").SendMessage("StartSeq");
				}
			}
			// Activate resets timer, but the pointer phase does not, so this 0.05 s delay counts
			// from Activate and has usually passed by the time the turn begins. A collision
			// freezes the turn mid-way.
			if(rotate==true & red==true & !Var.collision){
				timer+=Time.deltaTime;
				if(timer>0.05f){
					// Progress rate is Var.speed per second, e.g. speed 2 gives a half-second
					// turn; the clamp lands time on exactly 1.
					if(time<1) time+= Time.deltaTime * Var.speed;
					time=Mathf.Clamp01(time);
					// E.g. currentAngle 90 at time 0.5 gives 45; at time 1 gives 0.
					rot = Mathf.LerpAngle(currentAngle, currentAngle-90, time);
					transform.rotation = Quaternion.Euler(0, 0, rot);
					if(time==1){
						if(cell != null){
							cell.transform.parent = null;
							if(cell.tag == "Unit")
								cell.SendMessage("Collect");
							// Restores unit scale on each axis, undoing any scale picked up while
							// parented.
							cell.transform.localScale = new Vector3(1, cell.transform.localScale.y, cell.transform.localScale.z);
							cell.transform.localScale = new Vector3(cell.transform.localScale.x, 1, cell.transform.localScale.z);
							cell.transform.localScale = new Vector3(cell.transform.localScale.x, cell.transform.localScale.y, 1);
							// cellPos was looked up in Activate, under RightGizmo for red.
							cell.transform.position = cellPos.transform.position;
							cellCurrentAngle = cell.transform.rotation.eulerAngles.z;
							// Euler angles come back as values like 89.99 or 359.9999; rounding
							// and snapping to a right angle (360 being 0) keeps grid alignment
							// from drifting over many turns.
							if(Mathf.Approximately(Mathf.Round(cellCurrentAngle) % 360, 0))
								cell.transform.rotation = Quaternion.Euler(0, 0, 0);
							if(Mathf.Approximately(Mathf.Round(cellCurrentAngle), 90))
								cell.transform.rotation = Quaternion.Euler(0, 0, 90);
							if(Mathf.Approximately(Mathf.Round(cellCurrentAngle), 180))
								cell.transform.rotation = Quaternion.Euler(0, 0, 180);
							if(Mathf.Approximately(Mathf.Round(cellCurrentAngle), 270))
								cell.transform.rotation = Quaternion.Euler(0, 0, 270);
							cell = null;
						}
						time=0;
						// Snaps the rotator too. E.g. turning from 0 ends at -90, read back as
						// about 270; Round gives 270, so z becomes exactly 270.
						currentAngle = transform.rotation.eulerAngles.z;
						if(Mathf.Approximately(Mathf.Round(currentAngle) % 360, 0))
							transform.rotation = Quaternion.Euler(0, 0, 0);
						if(Mathf.Approximately(Mathf.Round(currentAngle), 90))
							transform.rotation = Quaternion.Euler(0, 0, 90);
						if(Mathf.Approximately(Mathf.Round(currentAngle), 180))
							transform.rotation = Quaternion.Euler(0, 0, 180);
						if(Mathf.Approximately(Mathf.Round(currentAngle), 270))
							transform.rotation = Quaternion.Euler(0, 0, 270);
						rotate=false;
						// Hands over to the retraction phase; timer restarts for its 0.1 s delay.
						pointerMoveBack=true;
						timer=0;
						GameObject.Find("Audio").SendMessage("ModSoundPlay", 3);
					}
				}
			}
			// Mirror of the red branch, turning by +90 instead of -90.
			if(rotate==true & green==true & !Var.collision){
				timer+=Time.deltaTime;
				if(timer>0.05f){
					if(time<1) time+= Time.deltaTime * Var.speed;
					time=Mathf.Clamp01(time);
					rot = Mathf.LerpAngle(currentAngle, currentAngle+90, time);
					transform.rotation = Quaternion.Euler(0, 0, rot);
					if(time==1){
						if(cell != null){
							cell.transform.parent = null;
							if(cell.tag == "Unit")
								cell.SendMessage("Collect");
							cell.transform.localScale = new Vector3(1, cell.transform.localScale.y, cell.transform.localScale.z);
							cell.transform.localScale = new Vector3(cell.transform.localScale.x, 1, cell.transform.localScale.z);
							cell.transform.localScale = new Vector3(cell.transform.localScale.x, cell.transform.localScale.y, 1);
							cell.transform.position = cellPos.transform.position;
							cellCurrentAngle = cell.transform.rotation.eulerAngles.z;
							if(Mathf.Approximately(Mathf.Round(cellCurrentAngle) % 360, 0))
								cell.transform.rotation = Quaternion.Euler(0, 0, 0);
							if(Mathf.Approximately(Mathf.Round(cellCurrentAngle), 90))
								cell.transform.rotation = Quaternion.Euler(0, 0, 90);
							if(Mathf.Approximately(Mathf.Round(cellCurrentAngle), 180))
								cell.transform.rotation = Quaternion.Euler(0, 0, 180);
							if(Mathf.Approximately(Mathf.Round(cellCurrentAngle), 270))
								cell.transform.rotation = Quaternion.Euler(0, 0, 270);
							cell = null;
						}
						time=0;
						currentAngle = transform.rotation.eulerAngles.z;
						if(Mathf.Approximately(Mathf.Round(currentAngle) % 360, 0))
							transform.rotation = Quaternion.Euler(0, 0, 0);
						if(Mathf.Approximately(Mathf.Round(currentAngle), 90))
							transform.rotation = Quaternion.Euler(0, 0, 90);
						if(Mathf.Approximately(Mathf.Round(currentAngle), 180))
							transform.rotation = Quaternion.Euler(0, 0, 180);
						if(Mathf.Approximately(Mathf.Round(currentAngle), 270))
							transform.rotation = Quaternion.Euler(0, 0, 270);
						rotate=false;
						pointerMoveBack=true;
						timer=0;
						GameObject.Find("Audio").SendMessage("ModSoundPlay", 3);
					}
				}
			}
		}
		// While switched off, an activation is passed straight on without turning, but only when
		// Var.speed is not zero.
		if(switchOff==true & activate==true & Var.speed!=0){
			activate = false;
			GameObject.Find("Main Camera").SendMessage("StartSeq");
		}
	}
	
	/// <summary>
	/// Red sends the picked object to the cell under RightGizmo and green to the cell under
	/// LeftGizmo. With nothing under PointGizmo, the pointer is skipped and an empty turn starts at
	/// once. activate is set even when switched off so that Update forwards the sequence.
	/// </summary>
	void Activate () {
		timer=0;
		if(red==true & switchOff==false){
			currentAngle = transform.rotation.eulerAngles.z; 
			cell = Physics2D.OverlapPoint(new Vector2(PointGizmo.position.x, PointGizmo.position.y), obj);
			if(cell != null){
				lineRenderer.enabled = true;
				PointerStart.gameObject.SetActive(true);
				PointerFinish.gameObject.SetActive(true);
				pointerMove = true;
				cellPos = Physics2D.OverlapPoint(new Vector2(RightGizmo.position.x, RightGizmo.position.y), grid);
			}
			if(cell == null)
				rotate = true;
		}
		if(green==true & switchOff==false){
			currentAngle = transform.rotation.eulerAngles.z;
			cell = Physics2D.OverlapPoint(new Vector2(PointGizmo.position.x, PointGizmo.position.y), obj);
			if(cell != null){
				lineRenderer.enabled = true;
				PointerStart.gameObject.SetActive(true);
				PointerFinish.gameObject.SetActive(true);
				pointerMove = true;
				cellPos = Physics2D.OverlapPoint(new Vector2(LeftGizmo.position.x, LeftGizmo.position.y), grid);
			}
			if(cell == null)
				rotate = true;
		}
		activate = true;
	}
	
	/// <summary>
	/// Keeps red and green mutually exclusive and shows the matching sprite.
	/// </summary>
	void SetRed () {
		red = true;
		green = false;
		red_sprite.gameObject.SetActive(true);
		green_sprite.gameObject.SetActive(false);
	}
	
	void SetGreen () {
		red = false;
		green = true;
		red_sprite.gameObject.SetActive(false);
		green_sprite.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Same display and "OrderCount" message as DropCount, but with a given value instead of a
	/// count.
	/// </summary>
	void SetOrder (int ord) {
		orderCounter = ord;
		Order.GetComponent<TextMesh>().text = "" + orderCounter;
		SendMessage("OrderCount", orderCounter);
	}
	
	void SelectOn () {
		Select.gameObject.SetActive(true);
	}
	
	void SelectOff () {
		Select.gameObject.SetActive(false);
	}
	
	void ErrorOn () {
		Error.gameObject.SetActive(true);
	}
	
	void ErrorOff () {
		Error.gameObject.SetActive(false);
	}
	
	public void RP() {
    	// sets lets only one branch run, since after SetGreen the green test below would otherwise
    	// flip it straight back. With neither colour set, nothing changes.
    	sets = true;
		if(red==true & sets==true){
			sets=false;
    		SetGreen();
		}
		if(green==true & sets==true){
			sets=false;
    		SetRed();
		}
    }
	
	/// <summary>
	/// Toggles standby. Turning off clears activate, and the Standby marker shows the state.
	/// </summary>
	void Switch() {
		if(switchOff==false){
			activate = false;
			switchOff=true;
			Standby.gameObject.SetActive(true);
		}
		else if(switchOff==true){
			switchOff=false;
			Standby.gameObject.SetActive(false);
		}
	}
	
	void OnTriggerEnter2D(Collider2D coll) {
		// Sets the shared Var.collision flag, which stops both turn branches; nothing here clears
		// it again.
		if(coll.tag=="Obj" || coll.tag=="Block" || coll.tag=="Unit"){
			print("Collision!!!");
			Var.collision = true;
			ErrorOn ();
		}
	}
}
