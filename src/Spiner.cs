/*
 * When activated, the module looks for an object at PointGizmo and slides its rotor out to it. The
 * rotor then carries the object through a quarter turn, returns, and sends StartSeq to the Main
 * Camera. The flags activate, rotorMove, rotate and rotorMoveback form a chain of stages that
 * Update advances. Red turns by -90 degrees and green by +90. A trigger hit sets Var.collision,
 * which stops the turn.
 */
using UnityEngine;

[System.Serializable]

public class Spiner : MonoBehaviour
{
	
	/// <summary>
	/// Layer masks for layers 8 and 9: grid cells are searched on the first and movable objects on
	/// the second.
	/// </summary>
	int grid = 1 << 8;
	int obj = 1 << 9;

	public GameObject[] Objects;

	
	public Transform ActivateFX;
	public Transform PointGizmo;	
	public Transform Select;
	public Transform Error;
	public Transform Standby;
	public Transform Order;
	public Transform Rotor;
	
	public int orderCounter;
	
	public bool red;
	public bool green;
	public bool sets;
	public bool switchOff;
	public bool activate;
	public bool rotate;
	public bool rotorMove;
	public bool rotorMoveback;
	public float time;
	public float rot;	
	public float currentAngle;
	
	public Transform red_sprite;
	public Transform green_sprite;
	
	public Collider2D gridCell;
	public Collider2D cell;
	
	public float timer;

	
	public void DropCount()
	
	{ 
		
		Objects = GameObject.FindGameObjectsWithTag("Obj");
		// The order number is the count of Obj-tagged objects, so with three modules in the scene
		// this one shows 3.
		orderCounter = Objects.Length;
		
		Order.GetComponent<TextMesh>().text = string.Empty + orderCounter;
		
		SendMessage ("OrderCount", orderCounter);
		
	}

	public void Start()
	
	{

		// This requires a grid collider on layer 8 at the module's position.
		gridCell=Physics2D.OverlapPoint(gameObject.transform.position, grid);
		gridCell.tag = "UsedCell";

	}
	
	public void Update()
	
	{
		

		if (switchOff == false)

		{
			
			if (activate && Var.speed != 0)
				
			{
				
				cell = Physics2D.OverlapPoint(new Vector2(PointGizmo.position.x, PointGizmo.position.y), obj);

				if (cell != null) 

				{
				
					Instantiate(ActivateFX, gameObject.transform.position, Quaternion.identity);
				
					Rotor.gameObject.SetActive(true);
				
					rotorMove = true;
				
					activate = false;
				}
				 
				// With nothing to turn, the module waits until 0.2 s have accumulated, then passes
				// the sequence on.
				if (cell == null) 
				
				{
					
						time += Time.deltaTime;

						if (time > 0.2f)
						
						{
					
					Instantiate(ActivateFX, gameObject.transform.position, Quaternion.identity);
						
					activate = false;

					time = 0;

					GameObject.Find("Main Camera").SendMessage("StartSeq");
					
						}
					
				}
				
				
				
				
				
				
			}
			
			if (rotorMove)

			{
				
				Rotor.position = Vector2.MoveTowards(Rotor.position, new Vector2(PointGizmo.position.x, PointGizmo.position.y), 
				                                     Time.smoothDeltaTime * Var.speed);
				
				// Comparing against z 0 works because assigning a Vector2 position leaves the
				// rotor at z 0.
				if (Rotor.position == new Vector3(PointGizmo.position.x, PointGizmo.position.y, 0))

				{
					
					GameObject.Find("Audio").SendMessage("ModSoundPlay", 1);
					
					cell.transform.parent = Rotor.transform;
					
					rotorMove = false;
					
					rotate = true;

					
				}
			}
			
			
			if (rotate && red && Var.collision == false)

			{

				timer += Time.deltaTime;

				// After a 0.1 s pause, time grows by Var.speed per second and is clamped to 1, so
				// at speed 2 the quarter turn takes 0.5 s.
				if (timer > 0.1f)
				
				{

				// Make sure we're not past the end.
				if(!(time >= 1.0f))  time += Time.deltaTime * Var.speed;
				// Or at the end.
				time = Mathf.Clamp01(time);
				// Get our current angle from linear interpolation.
				rot = Mathf.LerpAngle(currentAngle, currentAngle - 90, time);      
				
				Rotor.transform.rotation = Quaternion.Euler (0, 0, rot); 
				
				if (time == 1.0f)

				{
				
					cell.transform.parent = null;

					rotorMoveback = true;
					
					rotate = false;
					
					time = 0;
					
					timer = 0;

					GameObject.Find("Audio").SendMessage("ModSoundPlay", 4);
					
				}
				
				}
				
			}
			
			
			if (rotate && green && Var.collision == false)
				
			{
				
				timer += Time.deltaTime;
				
				if (timer > 0.1f)
					
				{
					
				// Make sure we're not past the end.
				if(!(time >= 1.0f))  time += Time.deltaTime * Var.speed;
				// Or at the end.
				time = Mathf.Clamp01(time);
				// Get our current angle from linear interpolation.
				rot = Mathf.LerpAngle(currentAngle, currentAngle + 90, time);      
				
				Rotor.transform.rotation = Quaternion.Euler (0, 0, rot); 
				
				if (time == 1.0f)
					
				{
					
					cell.transform.parent = null;

					rotorMoveback = true;
					
					rotate = false;
					
					time = 0;
					
					timer = 0;

					GameObject.Find("Audio").SendMessage("ModSoundPlay", 4);

					
				}
					
				}

			}
			
			if (rotorMoveback)

			{
				
				timer += Time.deltaTime;
				
				// The timer was reset when the turn ended, so the return starts another 0.1 s
				// later.
				if (timer > 0.1f)

				Rotor.position = Vector2.MoveTowards(Rotor.position, 
				                                     new Vector2(gameObject.transform.position.x, gameObject.transform.position.y), 
				                                     				Time.smoothDeltaTime  * Var.speed);
				
				if (Rotor.position == new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0))
					
				{
					
					rotorMoveback = false;

					Rotor.gameObject.SetActive(false);
					
					activate = false;
					
					GameObject.Find("Main Camera").SendMessage("StartSeq");


					
				}
			}
			
			
		}
		
		
		if (switchOff && activate && Var.speed != 0)

		{
			
			activate = false;

			GameObject.Find("Main Camera").SendMessage("StartSeq");
			
		}
		
		
	}



	public void Activate()

	{

			timer = 0;
		
			// Capturing the start angle makes each turn exactly 90 degrees from wherever the rotor
			// was left.
			currentAngle = Rotor.transform.rotation.eulerAngles.z;
	
			activate = true;
		
	}
	

	public void SetRed()
	
	{
		
		red = true;
		
		green = false;
		
		red_sprite.gameObject.SetActive(true);
		
		green_sprite.gameObject.SetActive(false);
		
	}
	
	
	public void SetGreen()
	
	{
		
		red = false;
		
		green = true;
		
		red_sprite.gameObject.SetActive(false);
		
		green_sprite.gameObject.SetActive(true);
		
		
	}

	public void SetOrder(int ord)
	
	{

		orderCounter = ord;

		Order.GetComponent<TextMesh>().text = string.Empty + orderCounter;
		
		SendMessage ("OrderCount", orderCounter);
		
	}
	
	public void SelectOn()

	{

		Select.gameObject.SetActive(true);
		
	}
	
	
	public void  SelectOff()

	{
		
		Select.gameObject.SetActive(false);
		
	}
	
	
	public void ErrorOn()

	{
		
		Error.gameObject.SetActive(true);
		
	}
	
	public void ErrorOff()

	{
		
		Error.gameObject.SetActive(false);
		
	}
	
	public void RP()

	{
		
		
		sets = true;

		// sets is cleared in the first branch so that the second branch, whose test becomes true
		// after SetGreen, does not flip the colour straight back.
		if (red && sets)
			
		{
			
			sets = false;
			
			SetGreen();
			
		}
		
		if (green && sets)
			
		{
			
			sets = false;
			
			SetRed();

		}	
	}
	
	
	public void Switch()

	{
		
		
		if (switchOff == false)
			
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
	
	
	public void OnTriggerEnter2D(Collider2D coll)

	{
		
		bool otherCollision =
			(coll.tag == "Obj" || coll.tag == "Block" || coll.tag == "Unit");

		if (otherCollision)
			
		{
			
			print ("Collision!!!");

			// Only the turning stages check Var.collision; sliding out and back continue.
			Var.collision = true;

			ErrorOn();
			
		}
		
		
	}
}
