/*
 * Runs a grid puzzle's build, simulate and options modes. Awake seeds default PlayerPrefs, and
 * Start colors unlocked connectors and caches menu objects. Save writes each module on the 7×9
 * grid to PlayerPrefs as a space-separated string, and Load rebuilds modules from those strings;
 * Reset destroys the live modules and calls Load. SimulateMode saves, then Starting sorts modules
 * by OrderVar.orderCounter into currentArray, Errors flags shared order numbers, and StartSeq
 * opens the gate st that Update uses to send Activate to one module at a time. The static Var
 * flags simulate, step, speed and nextStep steer Update, and most calls go through SendMessage.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

public class Logic : MonoBehaviour
{
	MonoBehaviour scriptName;
	/// <summary>
	/// Bit masks for Physics2D.OverlapPoint: bit 9 selects layer 9 (modules, read by Save), bit 10
	/// blocks and bit 8 grid cells.
	/// </summary>
	int objLayer = 1 << 9;
	int blockLayer = 1 << 10;
	int gridLayer = 1 << 8;
	public Transform buildCollider;
	
	public Transform PushPullPref;					
	public Transform RotatorPref;					
	public Transform MoverPref;					
	public Transform SpinerPref;					
	public Transform RPPref;
	public Transform SwitcherPref;					
	public Transform SwapperPref;
	
	public Transform iconPref;
	public Transform BotMenuPref;
	public Transform OrderCountPref;
	public Transform SimulateMenu;
	
	public Transform Selected;
	
	public GameObject[] Objects;
	public Transform obj;
	public Transform objError;
	/// <summary>
	/// sortArray is consumed from its end by Errors, so the play order is kept in currentArray, a
	/// copy made in Sorting; errorArray gathers modules whose order number is shared.
	/// </summary>
	public Array sortArray = new Array();
	public Array errorArray = new Array();
	public Array currentArray = new Array();
	public int orderIndex;
	public bool started;
	public int index;
	public int index2;
	/// <summary>
	/// seq is the index in currentArray of the next module to activate.
	/// </summary>
	public int seq;
	/// <summary>
	/// q and r are one-shot flags for Errors: r keeps the error alert from repeating and q keeps
	/// StartSeq from being called more than once per Starting.
	/// </summary>
	public int q;
	public int r;
	public int errLen;
	public bool st;
	public bool stop;
	public bool load;
	public bool starting;
	public string[] strArr;
	public Collider2D cell;
	public Transform go;
	
	/// <summary>
	/// Short countdown after a new generation in the automatic run; modules fire only while it is
	/// 0.
	/// </summary>
	public float timer;
	public Transform MainMenuMarker;
	
	public void Awake()
	{
		// Defaults are written only when a key is missing, so stored progress and volumes survive
		// restarts.
		if (PlayerPrefs.HasKey("LevelCounter") == false) 
		{
			PlayerPrefs.SetInt("LevelCounter", 0);
		}	
		if (PlayerPrefs.HasKey("HintPoints") == false) 
		{
			PlayerPrefs.SetInt("HintPoints", 0);
		}
		
		// The first run creates Intro; on any later run the camera jumps straight to the main menu
		// marker.
		if (PlayerPrefs.HasKey("Intro") == false) 
		{
			PlayerPrefs.SetInt("Intro", 1);
		}
		else
		{
			GameObject.Find("Main Camera").transform.position = MainMenuMarker.transform.position;
		}
		
		if (PlayerPrefs.HasKey("MusicVolume") == false) 
		{
			PlayerPrefs.SetFloat("MusicVolume", 0.5f);
		}
		
		if (PlayerPrefs.HasKey("SoundVolume") == false) 
		{
			PlayerPrefs.SetFloat("SoundVolume", 0.5f);
		}
	}
		
	public void Start () 
	{
		GameObject[] array = GameObject.FindGameObjectsWithTag("Node");
		foreach (GameObject j in array)
		{
			// SendMessage runs the receiver at once, so each node gets Init2 and then Init before
			// the next node is touched.
			j.SendMessage("Init2");
			j.SendMessage("Init");
		}
		
		array = GameObject.FindGameObjectsWithTag("Connector");
		foreach (GameObject j in array)
		{
			// Connector names must parse as integers; with LevelCounter 3, connectors named up to
			// 3 get the highlight color and higher ones keep theirs.
			int i = int.Parse(j.name);
			if (PlayerPrefs.GetInt("LevelCounter") >= i) 
			{
				j.GetComponent<SpriteRenderer>().color = new Color32(188,215,0,255);
			}
		}
		
		GameObject.Find("wires").SendMessage("UnlockWires");
		
		// Menu references are read from AllMenu at start, so the prefab fields set in the
		// inspector are replaced.
		iconPref = GameObject.Find("AllMenu").GetComponent<AllMenu>().iconPref;
		BotMenuPref = GameObject.Find("AllMenu").GetComponent<AllMenu>().BotMenuPref;
		OrderCountPref = GameObject.Find("AllMenu").GetComponent<AllMenu>().OrderCountPref;
		SimulateMenu = GameObject.Find("AllMenu").GetComponent<AllMenu>().SimulateMenu;
	}
	
	public void StepsOn () 
	{
		// Only objects with one of the seven names below are touched; RP and Switcher count as
		// selected when either of their two activate flags is set.
		GameObject[] Objects = GameObject.FindGameObjectsWithTag("Obj");
		foreach (GameObject j in Objects)
		{
			if (j.name == "PushPull")
			{
				if (j.GetComponent<PushPull>().activate)
				{
					j.SendMessage("SelectOn");
				}
				else
				{
					j.SendMessage("SelectOff");
				}
			}
			
			if (j.name == "Rotator")
			{
				if (j.GetComponent<Rotator>().activate)
				{
					j.SendMessage("SelectOn");
				}
				else
				{
					j.SendMessage("SelectOff");
				}
			}
			
			if (j.name == "Mover")
			{
				if (j.GetComponent<Mover>().activate)
				{
					j.SendMessage("SelectOn");
				}
				else
				{
					j.SendMessage("SelectOff");
				}
			}
			
			if (j.name == "Spiner")
			{
				if (j.GetComponent<Spiner>().activate)
				{
					j.SendMessage("SelectOn");
				}
				else
				{
					j.SendMessage("SelectOff");
				}
			}
			
			if (j.name == "RP")
			{
				if (j.GetComponent<RPModule>().activate || j.GetComponent<RPModule>().activate2)
				{
					j.SendMessage("SelectOn");
				}
				else
				{
					j.SendMessage("SelectOff");
				}
			}
			
			if (j.name == "Switcher")
			{
				if (j.GetComponent<Switcher>().activate || j.GetComponent<Switcher>().activate2)
				{
					j.SendMessage("SelectOn");
				}
				else
				{
					j.SendMessage("SelectOff");
				}
			}
			
			if (j.name == "Swapper")
			{
				if (j.GetComponent<Swapper>().activate)
				{
					j.SendMessage("SelectOn");
				}
				else
				{
					j.SendMessage("SelectOff");
				}
			}
		}
	}
	
	public void StepsOff () 
	{
		GameObject[] Objects = GameObject.FindGameObjectsWithTag("Obj");
		foreach (GameObject j in Objects)
		{
			j.SendMessage("SelectOff");
		}
	}
	
	public void Generate () 
	{
		// Sends GenerateSilence; the automatic run in Update sends Generate directly, while step
		// mode goes through this method.
		GameObject.Find("Generator").SendMessage("GenerateSilence");
	}
	
	public void Update () 
	{
	
		// While stepping, selection highlights are refreshed every frame.
		if (Var.step)
		{
			StepsOn();
		}
		
		if (Var.simulate && Var.speed != 0)
		{		
			if (st && Var.step == false)
			{	
				// End of the order: with 3 modules seq reaches 3, Generate is sent and seq wraps
				// to 0; st stays true here, so the next round starts without StartSeq, once the
				// 0.01 s timer has run down.
				if (currentArray.length == seq && timer == 0)
				{	
					timer = 0.01f;	
					GameObject.Find("Generator").SendMessage("Generate");	
					seq = 0;
				}
				else
				{	
					if (timer == 0)
					{		
						obj = (Transform)currentArray[seq];
						if (obj != null)
						{
							obj.SendMessage("Activate");
						}	
						// Clearing st makes the next module wait until StartSeq sets it again.
						st = false;
						seq ++;
						// Var.step is read again after Activate returns; if it is now on, the run
						// pauses with speed 0 until a next step is requested.
						if (Var.step)
						{
							Var.speed = 0;
							Var.nextStep = false;
							StepsOn();
						}
					}	
				}
				// The timer is clamped to exactly 0 because the checks above compare it with 0.
				if (timer > 0)
				{
					timer -= Time.deltaTime;			
					if (timer <= 0)
					{
						timer = 0;
					}
				}
			}
			
			// Step mode: each pass with st open fires one module, or starts a new generation when
			// the order is used up, then sets speed to 0 so nothing more runs until speed changes.
			if (st && Var.nextStep && Var.step && Var.speed != 0)
			{
				StepsOn();
				
				if (currentArray.length == seq)
				{		
					Generate();
					seq = 0;
				}
				else
				{	
					obj = (Transform)currentArray[seq];
					if (obj != null)
					{
						obj.SendMessage("Activate");
					}	
					st = false;
					seq ++;
					StepsOn();
					if (Var.step)
					{
						Var.speed = 0;
						StepsOn();
					}
				}
			}
		}
	}
	
	public IEnumerator Reset () 
	{
		// Occupied cells are freed first; the Generator and Collector_W cells are re-marked below,
		// and Load re-marks block cells.
		Objects = GameObject.FindGameObjectsWithTag("UsedCell"); 	
		foreach (GameObject j in Objects)
		{
			j.tag = "UnusedCell";
		}
		
		Objects = GameObject.FindGameObjectsWithTag("Unit");
		foreach (GameObject j in Objects)
		{
			if (j.name == "Unit_W" || j.name == "Unit_B" || j.name == "Unit_R")
			{
				Destroy (j.gameObject);
			}
			
			if (j.name == "Generator" || j.name == "Collector_W")
			{
				cell = Physics2D.OverlapPoint (j.transform.position, gridLayer);
				if (cell != null)
				{
					cell.tag = "UsedCell";
				}
			}
		}
		
		// Destroy takes effect at the end of the frame; deactivating first keeps the old Swapper
		// markers from blocking the ones Load sets again in this frame.
		Objects = GameObject.FindGameObjectsWithTag("Obj");
		foreach (GameObject j in Objects)
		{
			j.SetActive(false);
			Destroy (j.gameObject);
		}
		
		Var.collision = false;
		Var.orderError = false;
		Var.moduleError = false;
		Var.speed = 0;
		
		// Load restores whatever Save last stored, so that layout is what the grid returns to.
		Load();
		GameObject.Find("Main Camera").SendMessage("SetModulsCount");
		
		// Callers use StartCoroutine, which runs everything above before returning, so the rebuild
		// is done when they continue.
		yield return null;
	}

	public void Starting () 
	{
		Objects = GameObject.FindGameObjectsWithTag("Obj");
		foreach (GameObject j in Objects)
		{
			// The Generator is left out of the deselect here and in the mode switches below.
			if (j.name != "Generator")
			j.SendMessage("SelectOff");
		}
		if (GameObject.Find("OrderCount")) GameObject.Find("OrderCount").SetActive(false);
		Var.collision = false;
		
		// Every counter and array is reset so a fresh order check and run start from the first
		// module.
		objError = null;
		r = 0;
		q = 0;
		errLen = 0;
		st = false;
		seq = 0;
		orderIndex = 0;
		index = 0;
		index2 = 0;
		sortArray.Clear();
		errorArray.Clear();
		currentArray.Clear();		
		Sorting();
	}
	
	public void Sorting ()
	{		
		
		// Each call adds the modules whose orderCounter equals the next index, counting from 1:
		// counters 2, 1, 2 give B on the first call, then A and C, so sortArray is [B, A, C]. It
		// recurses until every Obj has been added, so every orderCounter must be 1 or more.
		orderIndex ++;
		Objects = GameObject.FindGameObjectsWithTag("Obj");
		foreach (GameObject j in Objects)
		{
			if (orderIndex == j.GetComponent<OrderVar>().orderCounter)
			sortArray.Add(j.transform);			
		}
		
		if (sortArray.length < Objects.Length)
		{			
			Sorting();
		}
		else
		{			
			currentArray.Clear();	
			// Concat returns a new Array, so currentArray keeps the full order while Errors
			// removes entries from sortArray.
			currentArray = currentArray.Concat(sortArray);
			orderIndex = 0;
			q = 0;
			Errors();
		}
	}
	
	public void Errors ()
	{
		// Compares the last two entries of the sorted list: counters [1, 2, 2, 3] drop 3, then
		// move both 2s to errorArray, leaving [1]. Only repeated numbers are flagged; a gap such
		// as [1, 3] passes.
		if (sortArray.length > 1)
		{			
			obj = (Transform)sortArray[sortArray.length - 1];
			index = obj.GetComponent<OrderVar>().orderCounter;
			
			obj = (Transform)sortArray[sortArray.length - 2];
			index2 = obj.GetComponent<OrderVar>().orderCounter;
			
			if (index2 < index)
			{
				sortArray.RemoveAt(sortArray.length - 1);
				Errors();
			}
			
			if (index2 == index)
			{
				// The loop runs once per entry present at its start and moves the last entry only
				// while it carries the repeated number, so it stops taking entries once a
				// different number reaches the end and never reads an empty array.
				for (int n = sortArray.length - 1; n > - 1; n --)
				{					
					obj = (Transform)sortArray[sortArray.length - 1];
					if (obj.GetComponent<OrderVar>().orderCounter == index)
					{
						errorArray.Add(sortArray[sortArray.length - 1]);
						sortArray.RemoveAt(sortArray.length - 1);
					}
				}
				
				Errors();
			}
		}
		
		// Errors recurses and every level reaches these checks as calls return; r and q limit the
		// alert and StartSeq to once per Starting.
		if (errorArray.length > 0 && r == 0)
		{
			errLen = errorArray.length;
			for (int l = errLen; l > 0; l --)
			{			
				objError = (Transform)errorArray[l - 1];
				objError.SendMessage("ErrorOn");
				Var.orderError = true;
			}
			r = 1;
			
			GameObject.Find("Audio").SendMessage("AlertPlay");
			GameObject.Find("AllTutorials").GetComponent<AllTutorials>().OrderAlert.gameObject.SetActive(true);
		}
		
		if (errorArray.length == 0 && q == 0)
		{
			q = 1;
			StartSeq();
		}
	}
	
	public void StartSeq ()
	{
		
		st = true;	
	}
	
	public void Save ()
	{
		string key = null;
		string value = null;
		string cellname;
		string cellorder;
		// x runs 1 to 7 and y 3 to 11; with nc 4 the cell (2, 5) is stored under "4 2x5".
		for (int i = 1; i < 8; i ++)
		{			
			for (int j = 3; j < 12; j ++)
			{		
				cell = Physics2D.OverlapPoint(new Vector2(i, j), objLayer);
				// Other modules are stored as name, angle, color, order, switch, e.g. "Rotator 90
				// Red 3 true"; unit colliders are saved as Empty below.
				if (cell != null && cell.tag != "Unit" && cell.name != "Swapper")
				{
					key = ("" + GetComponent<ClickOptions>().nc + " " + i + "x" + j);							
					cellname = cell.name;
					string cellswitcher = null;					
					
					float angle;
					string cellangle = null;
					angle = cell.transform.rotation.eulerAngles.z;
					// The z angle is rounded and matched against the four right angles, so 89.6 is
					// saved as "90".
					if (Mathf.Approximately(Mathf.Round(angle), 0)) cellangle = "0";
					if (Mathf.Approximately(Mathf.Round(angle), 90)) cellangle = "90";
					if (Mathf.Approximately(Mathf.Round(angle), 180)) cellangle = "180";
					if (Mathf.Approximately(Mathf.Round(angle), 270)) cellangle = "270";
					
					string cellcolor = null;
					
					if (cell.name == "PushPull")
					{
						if (cell.GetComponent<PushPull>().red)
							cellcolor = "Red";
						else
							cellcolor = "Green";
							
						if (cell.GetComponent<PushPull>().switchOff)
							cellswitcher = "true";
						else
							cellswitcher = "false";
					}
						
					if (cell.name == "Rotator")
					{
						if (cell.GetComponent<Rotator>().red)
							cellcolor = "Red";
						else
							cellcolor = "Green";
							
						if (cell.GetComponent<Rotator>().switchOff)
							cellswitcher = "true";
						else
							cellswitcher = "false";
					}
					
					if (cell.name == "Mover")
					{
						if (cell.GetComponent<Mover>().red)
							cellcolor = "Red";
						else
							cellcolor = "Green";
							
						if (cell.GetComponent<Mover>().switchOff)
							cellswitcher = "true";
						else
							cellswitcher = "false";
					}
					
					if (cell.name == "Spiner")
					{
						if (cell.GetComponent<Spiner>().red)
							cellcolor = "Red";
						else
							cellcolor = "Green";
							
						if (cell.GetComponent<Spiner>().switchOff)
							cellswitcher = "true";
						else
							cellswitcher = "false";
					}
					
					if (cell.name == "RP")
					{
						cellcolor = "none";
						if (cell.GetComponent<RPModule>().switchOff)
							cellswitcher = "true";
						else
							cellswitcher = "false";
					}
					
					if (cell.name == "Switcher")
					{
						// The Switcher puts its switchCountMax in the color slot, and Load reads
						// it back from the same field.
						cellcolor = "" + cell.GetComponent<Switcher>().switchCountMax;
						if (cell.GetComponent<Switcher>().switchOff)
							cellswitcher = "true";
						else
							cellswitcher = "false";
					}
					
					cellorder = "" + cell.GetComponent<OrderVar>().orderCounter;
					value = ( cellname + " " + cellangle + " " + cellcolor + " " + cellorder + " " + cellswitcher);
				}
				
				// Swapper value: name, order, switch, two active flags, both point positions, both
				// angles, both sprites; Load parses the positions with int.Parse, so the points
				// must sit on whole-number coordinates.
				if (cell != null && cell.name == "Swapper")
				{
					key = ("" + GetComponent<ClickOptions>().nc + " " + i + "x" + j);
					
					cellname = cell.name;
					cellorder = "" + cell.GetComponent<OrderVar>().orderCounter;
					
					string switch_off = null;
					string pointOne = null;
					string pointTwo = null;
					string angle_one = null;
					string angle_two = null;
					string sprite_one = null;
					string sprite_two = null;
					string pointOneX;
					string pointOneY;
					string pointTwoX;
					string pointTwoY;
					
					if (cell.GetComponent<Swapper>().switchOff)
						switch_off = "true";
					else
						switch_off = "false";
					
					if (cell.GetComponent<Swapper>().POactive)
						pointOne = "true";
					else
						pointOne = "false";
					
					if (cell.GetComponent<Swapper>().PTactive)
						pointTwo = "true";
					else
						pointTwo = "false";
						
					// Only the sprites2_31 point keeps a rotation; any other sprite is stored as
					// sprites2_30 with angle 0.
					if (cell.GetComponent<Swapper>().pointOneSprite == ("sprites2_31"))
					{
						pointOneX = "" + cell.GetComponent<Swapper>().PointOne.position.x;
						pointOneY = "" + cell.GetComponent<Swapper>().PointOne.position.y;
						
						angle_one = "" + cell.GetComponent<Swapper>().pointOneRot;
						sprite_one = ("sprites2_31");
					}
					else
					{
						angle_one = "0";
						sprite_one = ("sprites2_30");
						pointOneX = "" + cell.GetComponent<Swapper>().PointOne.position.x;
						pointOneY = "" + cell.GetComponent<Swapper>().PointOne.position.y;
					}
					
					if (cell.GetComponent<Swapper>().pointTwoSprite == ("sprites2_31"))
					{
						pointTwoX = "" + cell.GetComponent<Swapper>().PointTwo.position.x;
						pointTwoY = "" + cell.GetComponent<Swapper>().PointTwo.position.y;
						
						angle_two = "" + cell.GetComponent<Swapper>().pointTwoRot;
						sprite_two = ("sprites2_31");
					}
					else
					{
						angle_two = "0";
						sprite_two = ("sprites2_30");
						pointTwoX = "" + cell.GetComponent<Swapper>().PointTwo.position.x;
						pointTwoY = "" + cell.GetComponent<Swapper>().PointTwo.position.y;
					}
					
					value = ( cellname + " " + cellorder + " " + switch_off + " " + pointOne + " " + pointTwo + " " + pointOneX + " " + pointOneY +
								" " + pointTwoX + " " + pointTwoY + " " + angle_one + " " + angle_two + " " + sprite_one + " " + sprite_two);
				}
				
				// No collider, or a unit, stores Empty so Load skips the cell.
				if (cell == null || cell.tag == "Unit")
				{
					key = ("" + GetComponent<ClickOptions>().nc + " " + i + "x" + j);
					value = "Empty";
				}
				
				// Every one of the 63 cells is written and flushed to disk, overwriting the
				// previous layout for this nc.
				PlayerPrefs.SetString(key,value);
				PlayerPrefs.Save();
			}
		}
	}
	
	public void Load ()
	{
		for (int i = 1; i < 8; i ++)
		{			
			for (int j = 3; j < 12; j ++)
			{			
				// Same key format as Save.
				string unionString = PlayerPrefs.GetString("" + GetComponent<ClickOptions>().nc + " " + i + "x" + j);
				if (unionString != "Empty")
				{
					// " "[0] is the space character, splitting the value back into the fields
					// written by Save.
					strArr = unionString.Split(" "[0]);
													
					float angle = 0;
					if (strArr[0] != ("Swapper"))
					{
						if (strArr[1] == ("0")) angle = 0;
						if (strArr[1] == ("90")) angle = 90;
						if (strArr[1] == ("180")) angle = 180;
						if (strArr[1] == ("270")) angle = 270;
						
						if (strArr[0] == ("PushPull"))
						{
							go = GameObject.Instantiate(PushPullPref, new Vector2(i, j), Quaternion.identity);
							(go.name) = "PushPull";
						}
						
						if (strArr[0] == ("Rotator"))
						{
							go = GameObject.Instantiate(RotatorPref, new Vector2(i, j), Quaternion.identity);
							(go.name) = "Rotator";
						}
						
						if (strArr[0] == ("Mover"))
						{
							go = GameObject.Instantiate(MoverPref, new Vector2(i, j), Quaternion.identity);
							(go.name) = "Mover";
						}
						
						if (strArr[0] == ("Spiner"))
						{
							go = GameObject.Instantiate(SpinerPref, new Vector2(i, j), Quaternion.identity);
							(go.name) = "Spiner";
						}
						
						if (strArr[0] == ("RP"))
						{
							go = GameObject.Instantiate(RPPref, new Vector2(i, j), Quaternion.identity);
							(go.name) = "RP";
						}
						
						if (strArr[0] == ("Switcher"))
						{
							go = GameObject.Instantiate(SwitcherPref, new Vector2(i, j), Quaternion.identity);
							(go.name) = "Switcher";
						}
													
						// For a Switcher field 2 holds a number, so neither color message is sent.
						if (strArr[2] == "Green")
							go.SendMessage("SetGreen");												
						if (strArr[2] == "Red")
							go.SendMessage("SetRed");											
						int order = int.Parse(strArr[3]);
						if (strArr[4] == "true")	go.SendMessage("Switch");
						
						if ((go.name) == ("Switcher"))
						{
							int countmax = int.Parse(strArr[2]);
							go.SendMessage("SetCountMax", countmax);
						}
						
						go.SendMessage("SetOrder", order);
						// Rotation is applied after the setup messages, from the angle read from
						// field 1.
						go.transform.rotation = Quaternion.Euler(0,0,angle);
					}
					
					if (strArr[0] == ("Swapper"))
					{	
						// Fields 5 to 8 hold the two point positions, 1 the order, 2 the switch
						// state and 3 and 4 whether each point is active.
						int pOX = int.Parse(strArr[5]);
						int pOY = int.Parse(strArr[6]);
						int pTX = int.Parse(strArr[7]);
						int pTY = int.Parse(strArr[8]);
						
						go = Instantiate(SwapperPref, new Vector2(i, j), Quaternion.identity);
						(go.name) = "Swapper";
						
						int swOrder = int.Parse(strArr[1]);
						go.SendMessage("SetOrder", swOrder);
						
						if (strArr[2] == "true") go.SendMessage("Switch");
						
						if (strArr[3] == "true")
						{
							// Rotation and sprite are assigned before SetPointOne is sent, so they
							// are in place when it runs.
							go.GetComponent<Swapper>().pointOneRot = int.Parse(strArr[9]);
							go.GetComponent<Swapper>().pointOneSprite = strArr[11];
							go.SendMessage("SetPointOne", new Vector2(pOX, pOY));
						}
						
						if (strArr[4] == "true")
						{
							go.GetComponent<Swapper>().pointTwoRot = int.Parse(strArr[10]);
							go.GetComponent<Swapper>().pointTwoSprite = strArr[12];
							go.SendMessage("SetPointTwo", new Vector2(pTX, pTY));
						}
					}
				}
				
				// Any cell holding a Block on layer 10 has its grid cell marked as used, whatever
				// the saved value was.
				cell = Physics2D.OverlapPoint(new Vector2(i, j), blockLayer);
				if (cell != null && cell.tag == "Block")
				{
					cell = Physics2D.OverlapPoint(new Vector2(i, j), gridLayer);				
					cell.tag = "UsedCell";
				}
			}
		}
	}
	
	public void BuildMode ()
	{
		// Build mode: Reset restores the saved layout, the build UI is shown and dragging and
		// dropping are enabled.
		buildCollider.gameObject.SetActive(false);
		
		GameObject.Find("AllTutorials").GetComponent<AllTutorials>().OrderAlert.gameObject.SetActive(false);
		if (GameObject.Find("DummyUnit_W") == null) GameObject.Find("Generator").SendMessage("GenerateDummy");
		StartCoroutine(Reset());
		BotMenuPref.SendMessage("BuildMode");

		Objects = GameObject.FindGameObjectsWithTag("Obj");
		foreach (GameObject j in Objects)
		{
			if (j.name != "Generator")
			j.SendMessage("SelectOff");
		}
		SimulateMenu.gameObject.SetActive(false);
		OrderCountPref.gameObject.SetActive(false);
		iconPref.gameObject.SetActive(true);
		
		BotMenuPref.gameObject.SetActive(true);
		GetComponent<Drag>().enabled = true;
		GetComponent<Drop>().enabled = true;
		
		GameObject.Find("AllMenu").GetComponent<AllMenu>().InGameOptions.gameObject.SetActive(false);

	}
	
	public void SimulateMode ()	
	{
		// Simulate mode: the player's layout is saved and the order check starts; Save runs before
		// Starting, so Reset and Stop later return to this layout.
		buildCollider.gameObject.SetActive(true);
		BotMenuPref.SendMessage("SimulateMode");

		Objects = GameObject.FindGameObjectsWithTag("Obj");
		foreach (GameObject j in Objects)
		{
			if (j.name != "Generator")
			j.SendMessage("SelectOff");
		}
		SimulateMenu.gameObject.SetActive(true);
		OrderCountPref.gameObject.SetActive(false);
		iconPref.gameObject.SetActive(false);
		BotMenuPref.gameObject.SetActive(true);
		GetComponent<Drag>().enabled = true;
		GetComponent<Drop>().enabled = true;
		
		GameObject.Find("AllMenu").GetComponent<AllMenu>().InGameOptions.gameObject.SetActive(false);
		Var.speed = 0;
		GameObject.Find("Generator").SendMessage("GenerateSilence");
		GameObject.Find("AllMenu").GetComponent<AllMenu>().Indicator.SendMessage("IndicatorReset");
		this.Save();
		Starting();
	}
	
	/// <summary>
	/// The one-frame wait lets the Destroy calls from Reset complete before Generate and Starting
	/// run.
	/// </summary>
	public IEnumerator Stop()
	{
		StartCoroutine(Reset());
		yield return null;
		Generate();
		Starting();
	}
	
	public IEnumerator Options ()
	{
		if (GameObject.Find("DummyUnit_W") == null) GameObject.Find("Generator").SendMessage("GenerateDummy");
		// Outside simulation the build layout is saved first, so Reset's Load restores it; during
		// simulation the layout saved by SimulateMode is restored instead.
		if (!Var.simulate) this.Save();
		Var.simulate = false;
		Var.step = false;
		StartCoroutine( Reset() );
		yield return null;
		// Saved again after the rebuild, then dragging and dropping are disabled while the options
		// are open.
		this.Save();
		BotMenuPref.SendMessage("Options");

		Objects = GameObject.FindGameObjectsWithTag("Obj");
		foreach (GameObject j in Objects)
		{
			if (j.name != "Generator")
			j.SendMessage("SelectOff");
		}
		OrderCountPref.gameObject.SetActive(false);
		BotMenuPref.gameObject.SetActive(true);
				
		GetComponent<Drag>().enabled = false;
		GetComponent<Drop>().enabled = false;		
		GameObject.Find("AllMenu").GetComponent<AllMenu>().InGameOptions.gameObject.SetActive(true);
	}

}
