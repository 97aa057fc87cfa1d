/*
 * Lets the player drag module icons from a palette onto grid cells, and drag or click the two
 * swapper point icons, but only while Var.simulate is false. A press on an icon-layer collider
 * tagged "Items" arms a possible drag. When the pointer moves more than 0.1 world units, the icon
 * is lifted to "TopLayer", a fresh copy is left in its palette spot, and the grabbed icon follows
 * the cursor. On release, the grid collider nearest the drop point decides what happens: a module
 * prefab is placed on a free cell, or a point of the current Swapper is moved, and the dragged
 * icon is destroyed. SetModulsCount then recounts the remaining modules one frame later and
 * refreshes the palette.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class Drop : MonoBehaviour {
	
	/// <summary>
	/// Palette icon prefabs. A copy is cloned back into the palette when an icon is dragged away,
	/// and SetModulsCount also clones one when the palette icon is missing but modules remain.
	/// </summary>
	public Transform pusher_icon;
	public Transform rotator_icon;
	public Transform mover_icon;
	public Transform rp_icon;
	public Transform switcher_icon;
	public Transform spiner_icon;
	public Transform swapper_icon;
	public Transform pointOneIcon;
	public Transform pointTwoIcon;
	/// <summary>
	/// Spawned at the drop position alongside every placed module.
	/// </summary>
	public Transform drop_Pref;
	/// <summary>
	/// Overwritten in Start with iconPref's transform, so any value set in the inspector is
	/// replaced.
	/// </summary>
	public Transform parent;
	/// <summary>
	/// Parent used for both point icon copies, pointOneIcon and pointTwoIcon alike.
	/// </summary>
	public Transform parentSwapperOne;
	public Transform parentSwapperTwo;
	public Transform iconPref;
	public Transform orderCounter;
	/// <summary>
	/// Module prefabs placed on a valid drop. Each clone is renamed so SetModulsCount can count
	/// placed modules by name.
	/// </summary>
	public Transform pusher_pref;
	public Transform rotator_pref;
	public Transform mover_pref;
	public Transform RP_pref;
	public Transform switcher_pref;
	public Transform spiner_pref;
	public Transform swapper_pref;
	/// <summary>
	/// World point of the last press, updated every frame while dragging. The click branch at
	/// release queries it again.
	/// </summary>
	public Vector3 pos;
	/// <summary>
	/// Layer masks for Physics2D queries, each set to 1 shifted by a layer index: grid selects
	/// layer 8, obj 9, icons 11, block 10 and unit 13.
	/// </summary>
	int grid = (1 << 8);
	int obj = (1 << 9);
	int icons = (1 << 11);
	int block = (1 << 10);
	int unit = (1 << 13);
	/// <summary>
	/// The icon collider under the pointer at press time; it becomes the object being dragged.
	/// </summary>
	public Collider2D cell;
	/// <summary>
	/// Same query as cell, but it is not overwritten at release, so the click branch can compare
	/// the press-time hit with the release-time hit.
	/// </summary>
	public Collider2D cell2;
	public Collider2D gridCell;
	public Collider2D checkCell;
	public Collider2D checkUnit;
	public Transform CurrentObj;

	
	/// <summary>
	/// check means a press landed on an item but has not moved past the drag threshold yet. drag
	/// means the icon is following the cursor. At most one of them is true after the threshold
	/// step.
	/// </summary>
	public bool drag = false;
	public bool check = false;
	
	/// <summary>
	/// Offset from the icon centre to the grab point, so the icon keeps its place under the cursor
	/// instead of snapping to it.
	/// </summary>
	public Vector2 deltaPos;

	public Component [] allChildren;
	public Vector2 cellPos;
	public Vector2 tempPos;
	/// <summary>
	/// Grid colliders found within 0.1 of the drop point. It is assigned before each use in the
	/// release branch.
	/// </summary>
	public Collider2D[] list=null;
	public float tempDist;
	public Collider2D tempUnit;

	public Vector2 mouseFirstPos;
	public Vector2 mouseCurPos;
	public float mouseDist;

	public int clicks=0;

	public Transform go;
	/// <summary>
	/// Z rotation and sprite name of a point icon. They are captured at drag start or on click and
	/// later copied into the Swapper.
	/// </summary>
	public int rot;
	public string sprite;
	

	/// <summary>
	/// Remaining placeable modules per type. SetModulsCount computes each as the limit in Moduls
	/// minus the placed objects of that name.
	/// </summary>
	public int PushPullCount;
	public int RotatorCount;
	public int MoverCount;
	public int SpinerCount;
	public int RPCount;
	public int SwitcherCount;
	public int SwapperCount;
	public Transform PushPullCounter;
	public Transform RotatorCounter;
	public Transform MoverCounter;
	public Transform SpinerCounter;
	public Transform RPCounter;
	public Transform SwitcherCounter;
	public Transform SwapperCounter;


	/// <summary>
	/// Looks up the counter labels and the AllMenu prefabs by name. If any named object is missing,
	/// Find returns null and the .transform or GetComponent access throws.
	/// </summary>
	void Start () {

		PushPullCounter =  GameObject.Find("pusherCounter").transform;
		RotatorCounter =  GameObject.Find("rotatorCounter").transform;
		MoverCounter = GameObject.Find("moverCounter").transform;
		SpinerCounter = GameObject.Find("spinerCounter").transform;
		RPCounter = GameObject.Find("RPCounter").transform;
		SwitcherCounter = GameObject.Find("switcherCounter").transform;
		SwapperCounter =  GameObject.Find("swapperCounter").transform;
		orderCounter = GameObject.Find("AllMenu").GetComponent<AllMenu>().OrderCountPref;
		iconPref = GameObject.Find("AllMenu").GetComponent<AllMenu>().iconPref;
		parent = iconPref.transform;


	}

	
	void Update () {




		// Left press is ignored during simulation. cell and cell2 come from the same point query
		// on the icons layer.
		if(Input.GetMouseButtonDown(0)&&!Var.simulate)
		    {
		   
		    pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			cell = Physics2D.OverlapPoint(pos,icons);
			cell2 = Physics2D.OverlapPoint(pos,icons);


				// Only items start a drag. Example: grab at (2.3, 1.0) on an icon centred at (2,
				// 1) gives deltaPos (0.3, 0), so later the icon is drawn at cursor minus (0.3, 0).
				if(cell!=null&&cell.tag=="Items")
				{
					check = true;

					mouseFirstPos = pos;
					deltaPos = pos-cell.transform.position;
					

				}
			}

		// While armed, distance from the press point to the current pointer is measured each
		// frame.
		if (check)
		    mouseDist = Vector2.Distance(mouseFirstPos, Camera.main.ScreenToWorldPoint (Input.mousePosition));
				
		// Past 0.1 world units the press becomes a drag. Clearing check and mouseDist keeps this
		// block from running again for the same press.
		if (cell!=null&&mouseDist>0.1f&&check) 
		    {
				mouseDist = 0;
				drag = true;
				check = false;

			// Every child renderer moves to "TopLayer" so the dragged icon draws above the board.
			allChildren = cell.GetComponentsInChildren(typeof(Transform));
			
			foreach (Transform child in allChildren)
				
				if(child.GetComponent("Renderer"))child.GetComponent<Renderer> ().sortingLayerName = "TopLayer";

				
		
				// A replacement icon is cloned at the grabbed icon's spot, so the palette still
				// shows one while the original is dragged. The name is set again because the clone
				// otherwise gets a different name, and all later checks match by exact name.
				if(cell!=null&&cell.name=="pusher_icon")
				{
				go =  Instantiate(pusher_icon, cell.transform.position, Quaternion.identity);
				go.name = "pusher_icon";
				
				go.transform.parent = parent;

				GameObject.Find("Audio").SendMessage("DragPlay");
				}

				if(cell!=null&&cell.name=="rotator_icon")
				{	
				go =  Instantiate(rotator_icon, cell.transform.position, Quaternion.identity);
				go.name = "rotator_icon";
			
				go.transform.parent = parent;

			GameObject.Find("Audio").SendMessage("DragPlay");

				}

				if(cell!=null&&cell.name=="mover_icon")
				{
				go =  Instantiate(mover_icon, cell.transform.position, Quaternion.identity);
				go.name = "mover_icon";
				
				go.transform.parent = parent;

				GameObject.Find("Audio").SendMessage("DragPlay");

				}

				if(cell!=null&&cell.name=="rp_icon")
				{	
				go =  Instantiate(rp_icon, cell.transform.position, Quaternion.identity);
				go.name = "rp_icon";
				
				go.transform.parent = parent;
				
				GameObject.Find("Audio").SendMessage("DragPlay");

				}

				if(cell!=null&&cell.name=="switcher_icon")
				{	
				go =  Instantiate(switcher_icon, cell.transform.position, Quaternion.identity);
				go.name = "switcher_icon";
				
				go.transform.parent = parent;

				GameObject.Find("Audio").SendMessage("DragPlay");

				}

				if(cell!=null&&cell.name=="spiner_icon")
				{	
				go =  Instantiate(spiner_icon, cell.transform.position, Quaternion.identity);
				go.name = "spiner_icon";
				
				go.transform.parent = parent;

				GameObject.Find("Audio").SendMessage("DragPlay");

				}

				if(cell!=null&&cell.name=="swapper_icon")
				{	
				go =  Instantiate(swapper_icon, cell.transform.position, Quaternion.identity);
				go.name = "swapper_icon";
				
				go.transform.parent = parent;
    			GameObject.Find("Audio").SendMessage("DragPlay");
				}

				// Point icon copies also receive the grabbed icon's truncated Z angle and sprite
				// name, sent by SendMessage to SetRot and SetSprite.
				if(cell!=null&&cell.name=="pointOneIcon")
				{	
				go =  Instantiate(pointOneIcon, cell.transform.position, Quaternion.identity);
				go.name = "pointOneIcon";
				
				go.transform.parent = parentSwapperOne.transform;


				rot = (int)cell.transform.rotation.eulerAngles.z;

				sprite = cell.GetComponent<SpriteRenderer>().sprite.name;

				
				go.SendMessage("SetRot", rot);
				go.SendMessage("SetSprite", sprite);

				GameObject.Find("Audio").SendMessage("DragPlay");

				}	

				if(cell!=null&&cell.name=="pointTwoIcon")
				{	
				go =  Instantiate(pointTwoIcon, cell.transform.position, Quaternion.identity);
				go.name = "pointTwoIcon";
				
				go.transform.parent = parentSwapperOne.transform;

				rot = (int)cell.transform.rotation.eulerAngles.z;

				sprite = cell.GetComponent<SpriteRenderer>().sprite.name;

				
				go.SendMessage("SetRot", rot);
				go.SendMessage("SetSprite", sprite);

				GameObject.Find("Audio").SendMessage("DragPlay");

				}	
		}

		// The collider is disabled while dragging. z is zeroed because ScreenToWorldPoint returns
		// the camera's depth.
		if(cell!=null&&drag)
		{	
			cell.GetComponent<Collider2D>().enabled = false;
			pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			pos.z = 0;
			cell.transform.position = pos-(Vector3)deltaPos;
		}	
		
			
		// Drop after a real drag.
		if (Input.GetMouseButtonUp (0) && drag)
		    {
			check = false;
			drag = false;
			
			// 10 is a starting bound for the nearest-cell search; every hit lies within the 0.1
			// radius, so any hit beats it.
			tempDist = 10;
			list = Physics2D.OverlapCircleAll(cell.transform.position, 0.1f,grid);
			
			if(list.Length != 0)
			{
				
				foreach(Collider2D el in list)
				{
					float dist = Vector2.Distance(el.transform.position, cell.transform.position);
					// Only cells tagged "UnusedCell" are candidates here. The closest one sets
					// tempPos.
					if(el.tag == "UnusedCell")
					{
				
					if(dist >= tempDist||el.tag=="Block") continue;
					
					
				
					tempUnit = el;
					
					tempDist = dist;
				
						
					tempPos = el.transform.position;
					
						
					}
					
				}
			
				// The grid is queried again at the chosen point. If no unused cell was in range,
				// tempPos still holds (0, 0) from the end of the previous drop, and that point is
				// what gets tested.
				gridCell = Physics2D.OverlapPoint(tempPos,grid);
				
				if(gridCell!=null&&gridCell.tag=="UnusedCell")
				{

				// Renaming to "dummy" stops the following name checks from matching this icon
				// again. It still passes the point-icon test below, so the cell gets marked used.
				if(cell!=null && cell.name=="pusher_icon")
				{
					cell.name = "dummy";
					Instantiate(drop_Pref, tempPos, Quaternion.identity);
					go = Instantiate(pusher_pref, tempPos, Quaternion.identity);
						go.name = "PushPull";
					// The recount runs as a coroutine one frame later; see SetModulsCount.
					StartCoroutine(SetModulsCount());

				}

				if(cell!=null && cell.name=="rotator_icon")
				{
					cell.name = "dummy";
					Instantiate(drop_Pref, tempPos, Quaternion.identity);
					go = Instantiate(rotator_pref, tempPos, Quaternion.identity);
						go.name = "Rotator";
					StartCoroutine(SetModulsCount());
				}

				if(cell!=null && cell.name=="mover_icon")
				{
					cell.name = "dummy";
					Instantiate(drop_Pref, tempPos, Quaternion.identity);
					go = Instantiate(mover_pref, tempPos, Quaternion.identity);
						go.name = "Mover";
					StartCoroutine(SetModulsCount());
				}

				if(cell!=null && cell.name=="rp_icon")
				{
					cell.name = "dummy";
					Instantiate(drop_Pref, tempPos, Quaternion.identity);
					go = Instantiate(RP_pref, tempPos, Quaternion.identity);
						go.name = "RP";
					StartCoroutine(SetModulsCount());
				}

				if(cell!=null && cell.name=="switcher_icon")
				{
					cell.name = "dummy";
					Instantiate(drop_Pref, tempPos, Quaternion.identity);
					go = Instantiate(switcher_pref, tempPos, Quaternion.identity);
						go.name = "Switcher";
					StartCoroutine(SetModulsCount());
				}

				if(cell!=null && cell.name=="spiner_icon")
				{
					cell.name = "dummy";
					Instantiate(drop_Pref, tempPos, Quaternion.identity);
					go = Instantiate(spiner_pref, tempPos, Quaternion.identity);
						go.name = "Spiner";
					StartCoroutine(SetModulsCount());
				}

				if(cell!=null && cell.name=="swapper_icon")
				{
					cell.name = "dummy";
					Instantiate(drop_Pref, tempPos, Quaternion.identity);
					go = Instantiate(swapper_pref, tempPos, Quaternion.identity);
						go.name = "Swapper";
					StartCoroutine(SetModulsCount());
				}

				// Module drops only: the cell is tagged "UsedCell" so it stops being a candidate,
				// and the new module gets SetRed and DropCount.
				if(cell!=null && cell.name!="pointOneIcon"&&cell.name!="pointTwoIcon")
				{
				gridCell.tag = "UsedCell";

				go.SendMessage("SetRed");


				go.SendMessage("DropCount");
				}

				GameObject.Find("Audio").SendMessage("DropPlay");


				}


				// Point icons are handled outside the UnusedCell test. Their nearest grid collider
				// may carry any tag except "Block".
				if(cell!=null && cell.name=="pointOneIcon"||cell!=null && cell.name=="pointTwoIcon" )
				
				{
				tempDist = 10;
				list = Physics2D.OverlapCircleAll(cell.transform.position, 0.1f,grid);
			
				if(list.Length != 0)
				{
				
					foreach(Collider2D el in list)
					{
						float dist = Vector2.Distance(el.transform.position, cell.transform.position);
						
						if(dist >= tempDist||el.tag=="Block") continue;
					
						tempUnit = el;
					
						tempDist = dist;
				
						
						tempPos = el.transform.position;

					}
					gridCell = Physics2D.OverlapPoint(tempPos,grid);

					// The point goes to whichever object OrderCount currently holds as currentObj,
					// which must carry a Swapper.
					CurrentObj = orderCounter.GetComponent<OrderCount>().currentObj;

					// The point is set only when the cell has nothing on the block layer and no
					// unit. rot and sprite are the values captured at drag start.
					checkCell = Physics2D.OverlapPoint(tempPos,block);
					checkUnit = Physics2D.OverlapPoint(tempPos,unit);


					if(cell!=null&&cell.name=="pointOneIcon"&&checkCell==null&&checkUnit==null)
					{
						CurrentObj.GetComponent<Swapper>().pointOneRot = rot;

						CurrentObj.GetComponent<Swapper>().pointOneSprite = sprite;
					
					CurrentObj.SendMessage("SetPointOne", tempPos);
		
					GameObject.Find("Audio").SendMessage("aSwitch");
					GameObject.Find("Audio").SendMessage("DropPlay");
					}

					if(cell!=null&&cell.name=="pointTwoIcon"&&checkCell==null&&checkUnit==null)
					{
						CurrentObj.GetComponent<Swapper>().pointTwoRot = rot;
						CurrentObj.GetComponent<Swapper>().pointTwoSprite = sprite;
					
					CurrentObj.SendMessage("SetPointTwo", tempPos);
		
					GameObject.Find("Audio").SendMessage("aSwitch");
					GameObject.Find("Audio").SendMessage("DropPlay");
					}
				}
			}


			// Sorting layer goes back to "Default". This happens only when the drop found grid
			// colliders.
			allChildren = cell.GetComponentsInChildren(typeof(Transform));
				
			foreach (Transform child in allChildren)
				
				if(child.GetComponent("Renderer"))child.GetComponent<Renderer> ().sortingLayerName = "Default";
		}

				// Search results are cleared so the next drop starts fresh.
				tempPos = new Vector2(0, 0);
				tempUnit = null;
				
				
				if(list.Length==0)
				{
				

				Destroy(cell.gameObject);
				cell.GetComponent<Collider2D>().enabled = true;
				}
				// The dragged icon is always destroyed; the copy left in the palette stays.
				Destroy(cell.gameObject);
			




		}	




		
		// Release without crossing the drag threshold counts as a click. pos still holds the press
		// point here.
		if(Input.GetMouseButtonUp (0)&& !drag&& check)
		    {
			cell = Physics2D.OverlapPoint(pos,icons);

			check = false;
				drag = false;

				// A tutorial opens only when the press-time hit and the release-time hit are both
				// this icon.
				if (cell!=null&& cell.name=="pusher_icon" && cell2 != null && cell2.name == "pusher_icon") 
			    {
				 GameObject.Find("AllTutorials").GetComponent<AllTutorials>().PushPullTutor.gameObject.SetActive(true);

				 GameObject.Find("Audio").SendMessage("TutorPlay");;

			    }

				if (cell!=null&& cell.name=="rotator_icon" && cell2 != null && cell2.name == "rotator_icon") 
			    {
				 GameObject.Find("AllTutorials").GetComponent<AllTutorials>().RotatorTutor.gameObject.SetActive(true);

				 GameObject.Find("Audio").SendMessage("TutorPlay");;

			    }

				if (cell!=null&& cell.name=="mover_icon" && cell2 != null && cell2.name == "mover_icon") 
			    {
				 GameObject.Find("AllTutorials").GetComponent<AllTutorials>().MoverTutor.gameObject.SetActive(true);

				 GameObject.Find("Audio").SendMessage("TutorPlay");;

			    }

				if (cell!=null&& cell.name=="spiner_icon" && cell2 != null && cell2.name == "spiner_icon") 
			    {
				 GameObject.Find("AllTutorials").GetComponent<AllTutorials>().SpinerTutor.gameObject.SetActive(true);

				 GameObject.Find("Audio").SendMessage("TutorPlay");;

			    }

				if (cell!=null&& cell.name=="rp_icon" && cell2 != null && cell2.name == "rp_icon") 
			    {
				 GameObject.Find("AllTutorials").GetComponent<AllTutorials>().RPTutor.gameObject.SetActive(true);

				 GameObject.Find("Audio").SendMessage("TutorPlay");;

			    }

				if (cell!=null&& cell.name=="switcher_icon" && cell2 != null && cell2.name == "switcher_icon") 
			    {
				 GameObject.Find("AllTutorials").GetComponent<AllTutorials>().SwitcherTutor.gameObject.SetActive(true);

				 GameObject.Find("Audio").SendMessage("TutorPlay");;

			    }

				if (cell!=null&& cell.name=="swapper_icon" && cell2 != null && cell2.name == "swapper_icon") 
			    {
				 GameObject.Find("AllTutorials").GetComponent<AllTutorials>().SwapperTutor.gameObject.SetActive(true);

				 GameObject.Find("Audio").SendMessage("TutorPlay");;

			    }

				// A click on a point icon rotates that Swapper point, unless an object named
				// "Tutorial5" exists.
				if(cell!=null && cell.name=="pointOneIcon" && GameObject.Find("Tutorial5")==null)
			    {
				orderCounter.SendMessage("PointOneClick");

				



				CurrentObj = orderCounter.GetComponent<OrderCount>().currentObj;


				rot = (int)cell.transform.rotation.eulerAngles.z;

				sprite = cell.GetComponent<SpriteRenderer>().sprite.name;


				// The Swapper's current PointOne position, reduced to x and y, is sent so the
				// point rotates where it is instead of moving.
				Vector2 pos = new Vector2(CurrentObj.GetComponent<Swapper>().PointOne.transform.position.x,
				                          CurrentObj.GetComponent<Swapper>().PointOne.transform.position.y);
				
				 CurrentObj.GetComponent<Swapper>().pointOneRot = rot;

				CurrentObj.GetComponent<Swapper>().pointOneSprite = sprite;

				CurrentObj.SendMessage("SetRotPointOne", pos);
			
				GameObject.Find("Audio").SendMessage("RotatePlay");
							
			
			    }

				// Same as the point-one click, but applied to PointTwo and its rotation fields.
				if(cell!=null && cell.name=="pointTwoIcon" && GameObject.Find("Tutorial5")==null)
			    {
				orderCounter.SendMessage("PointTwoClick");

				

				CurrentObj = orderCounter.GetComponent<OrderCount>().currentObj;

				rot = (int)cell.transform.rotation.eulerAngles.z;

				sprite = cell.GetComponent<SpriteRenderer>().sprite.name;


				Vector2 pos = new Vector2(CurrentObj.GetComponent<Swapper>().PointTwo.transform.position.x,
				                          CurrentObj.GetComponent<Swapper>().PointTwo.transform.position.y);
				
				 CurrentObj.GetComponent<Swapper>().pointTwoRot = rot;

				CurrentObj.GetComponent<Swapper>().pointTwoSprite = sprite;

				CurrentObj.SendMessage("SetRotPointTwo", pos);
				GameObject.Find("Audio").SendMessage("RotatePlay");
							
			
			    }

			    

		    }



	}
	
	
	/// <summary>
	/// Waits one frame first, so objects destroyed with Destroy during this frame's Update are gone
	/// before the counting and Find calls. It does nothing unless "objectIcons" exists.
	/// </summary>
	public IEnumerator SetModulsCount()
	{
		yield return null;
		
				if(GameObject.Find("objectIcons")!=null)
				{
					
					Vector2 pos = new Vector2(0, 0);


					GameObject modulsObj = GameObject.Find("Moduls");

					// Limits are reloaded from Moduls on every call, so counts never drift across
					// repeated drops.
					PushPullCount = modulsObj.GetComponent<Moduls>().PushPullCount;
					RotatorCount = modulsObj.GetComponent<Moduls>().RotatorCount;
					MoverCount = modulsObj.GetComponent<Moduls>().MoverCount;
					SpinerCount = modulsObj.GetComponent<Moduls>().SpinerCount;
					RPCount = modulsObj.GetComponent<Moduls>().RPCount;
					SwitcherCount = modulsObj.GetComponent<Moduls>().SwitcherCount;
					SwapperCount = modulsObj.GetComponent<Moduls>().SwapperCount;

					// Only active objects tagged "Obj" are returned. Example: a PushPull limit of
					// 3 with two placed "PushPull" objects leaves PushPullCount at 1.
					GameObject [] ActObj = GameObject.FindGameObjectsWithTag("Obj");


					for(int i = 0;i < ActObj.Length;i++)
					{
						
						if(ActObj[i].name=="PushPull")
						PushPullCount--;

						if(ActObj[i].name=="Rotator")
							RotatorCount--;
						
						if(ActObj[i].name=="Mover")
							MoverCount--;
						
						if(ActObj[i].name=="Spiner")
							SpinerCount--;
						
						if(ActObj[i].name=="RP")
							RPCount--;
						
						if(ActObj[i].name=="Switcher")
							SwitcherCount--;
						
						if(ActObj[i].name=="Swapper")
							SwapperCount--;
					}

				// Each label shows the remaining count as plain text.
				PushPullCounter.GetComponent<TextMesh>().text = ""+PushPullCount;
				RotatorCounter.GetComponent<TextMesh>().text = ""+RotatorCount;
				MoverCounter.GetComponent<TextMesh>().text = ""+MoverCount;
				SpinerCounter.GetComponent<TextMesh>().text = ""+SpinerCount;
				RPCounter.GetComponent<TextMesh>().text = ""+RPCount;
				SwitcherCounter.GetComponent<TextMesh>().text = ""+SwitcherCount;
				SwapperCounter.GetComponent<TextMesh>().text = ""+SwapperCount;



					// At zero the palette icon is removed and its counter hidden. Above zero, a
					// missing icon is recreated at its marker and the counter shown. A negative
					// count matches neither branch, so the icon and counter are left as they are.
					if(PushPullCount==0)
					{
						Destroy(GameObject.Find("pusher_icon"));
						PushPullCounter.gameObject.SetActive(false);
					}

					if(PushPullCount>0 && GameObject.Find("pusher_icon")==null)
					{
						pos = GameObject.Find("marker_pusher").transform.position;
						go =  Instantiate(pusher_icon, pos, Quaternion.identity);
						go.name = "pusher_icon";
						
						go.transform.parent = parent;
					
						PushPullCounter.gameObject.SetActive(true);

					}
					
					if(RotatorCount==0)
					{
						Destroy(GameObject.Find("rotator_icon"));
						RotatorCounter.gameObject.SetActive(false);
					}
											
					if(RotatorCount>0 && GameObject.Find("rotator_icon")==null)
					{
						pos = GameObject.Find("marker_rotator").transform.position;
						go =  Instantiate(rotator_icon, pos, Quaternion.identity);
						go.name = "rotator_icon";
						
						go.transform.parent = parent;
					
						RotatorCounter.gameObject.SetActive(true);
						
					}
					
					if(MoverCount==0)
					{
						Destroy(GameObject.Find("mover_icon"));
						MoverCounter.gameObject.SetActive(false);
					}
					
					if(MoverCount>0 && GameObject.Find("mover_icon")==null)
					{
						pos = GameObject.Find("marker_mover").transform.position;
						go =  Instantiate(mover_icon, pos, Quaternion.identity);
						go.name = "mover_icon";
						
						go.transform.parent = parent;
						
						MoverCounter.gameObject.SetActive(true);
						
					}
					
					
				
					if(SpinerCount==0)
					{
						Destroy(GameObject.Find("spiner_icon"));
						SpinerCounter.gameObject.SetActive(false);
					}
					
					if(SpinerCount>0 && GameObject.Find("spiner_icon")==null)
					{
						pos = GameObject.Find("marker_spiner").transform.position;
						go =  Instantiate(spiner_icon, pos, Quaternion.identity);
						go.name = "spiner_icon";
						
						go.transform.parent = parent;
						
						SpinerCounter.gameObject.SetActive(true);
						
					}
				
					
				
					if(RPCount==0)
					{
						Destroy(GameObject.Find("rp_icon"));
						RPCounter.gameObject.SetActive(false);
					}
					
					if(RPCount>0 && GameObject.Find("rp_icon")==null)
					{
						pos = GameObject.Find("marker_RP").transform.position;
						go =  Instantiate(rp_icon, pos, Quaternion.identity);
						go.name = "rp_icon";
						
						go.transform.parent = parent;
						
						RPCounter.gameObject.SetActive(true);
						
					}
				
					
					if(SwitcherCount==0)
					{
						Destroy(GameObject.Find("switcher_icon"));
						SwitcherCounter.gameObject.SetActive(false);
					}
					
					if(SwitcherCount>0 && GameObject.Find("switcher_icon")==null)
					{
						pos = GameObject.Find("marker_switcher").transform.position;
						go =  Instantiate(switcher_icon, pos, Quaternion.identity);
						go.name = "switcher_icon";
						
						go.transform.parent = parent;
						
						SwitcherCounter.gameObject.SetActive(true);
						
					}
				
					if(SwapperCount==0)
					{
						Destroy(GameObject.Find("swapper_icon"));
						SwapperCounter.gameObject.SetActive(false);
					}
					
					if(SwapperCount>0 && GameObject.Find("swapper_icon")==null)
					{
						pos = GameObject.Find("marker_swapper").transform.position;
						go =  Instantiate(swapper_icon, pos, Quaternion.identity);
						go.name = "swapper_icon";
						
						go.transform.parent = parent;
						
						SwapperCounter.gameObject.SetActive(true);
						
					}
				
		

			

			
				}

	}



	/// <summary>
	/// Clears both press-time hits. Every drag and drop step tests cell for null, so they do
	/// nothing until the next press sets it again.
	/// </summary>
	public void ResetCells()
	{
		cell = null;
		cell2 = null;
	}
}
