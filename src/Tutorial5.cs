/*
 * Runs a scripted tutorial as a step machine on tapCount, which climbs from 0 to 12 as the player
 * drops a PushPull and a Swapper, taps the Swapper, places its two points, taps done and runs the
 * simulation. DroppedName advances the drop steps, while Update polls the two points' positions
 * and handles icon and module taps. Each step swaps the hand hints and toggles the camera's Drop,
 * Drag and ClickOptions components so only the expected input works.
 */
using System;
using UnityEngine;

[Serializable]
public partial class Tutorial5 : MonoBehaviour
{
	int grid = 1 << 8;  //8 слой сетки
	int obj = 1 << 9; //9 слоя модулей
	int icons = 1 << 11; //11 слой иконок
	/// <summary>
	/// Colliders under the pointer at press (cell) and release (cellUp) on the module layer; the 2
	/// variants do the same on the icon layer.
	/// </summary>
	public Collider2D cell;
	public Collider2D cellUp;
	public Collider2D cell2;
	public Collider2D cellUp2;
	public Vector3 pos;
	
	public Transform OrderCount;
	public Transform handDropPush1;
	public Transform handDropSwapper;
	public Transform handTapSwapper;
	public Transform handDropPO;
	public Transform handDropPT;
	public Transform handTapPO;
	public Transform handTapPT;
	public Transform handTapClose;
	public Transform handTapSeq;
	public Transform handTapPlay;
	public Transform handTapComplete;
	public Transform block1;
	public Transform block2;
	public Transform block3;
	public Transform CellGizmo2;
	public Transform CellGizmo3;
	public Transform SeqText;

	/// <summary>
	/// Tutorial step, 0 to 12; each branch tests one exact value, so steps can only be taken in
	/// order.
	/// </summary>
	public int tapCount;
	/// <summary>
	/// Set to 1 once the Swapper gets its rigidbody at step 1; the step-4 check also requires it.
	/// </summary>
	public int cc;

	public virtual void Start ()
	{
		//заполняем префаб приказов
		OrderCount = GameObject.Find("AllMenu").GetComponent<AllMenu>().OrderCountPref;

		// At step 0 only dropping is allowed; this script never turns Drag or ClickOptions back
		// on.
		GameObject.Find("Main Camera").GetComponent<Drop>().enabled = true;
		GameObject.Find("Main Camera").GetComponent<Drag>().enabled = false;
		GameObject.Find("Main Camera").GetComponent<ClickOptions>().enabled = false;


		handDropPush1.gameObject.SetActive(true);
		tapCount = 0;
	}
	
	public virtual void Update () 
	{
	
		// At step 0 every frame adds a kinematic Rigidbody2D to a present Swapper; at step 1 cc
		// limits this to a single add.
		if(tapCount == 0 && GameObject.Find("Swapper") != null)
			GameObject.Find("Swapper").AddComponent<Rigidbody2D>().isKinematic = true;

		if(tapCount == 1 && cc == 0 && GameObject.Find("Swapper") != null)
		{
			GameObject.Find("Swapper").AddComponent<Rigidbody2D>().isKinematic = true;
			cc = 1;
		}

		if(tapCount == 4 && cc == 1)
		{
			// Step 4 waits for point_one: a point dropped anywhere but local (2,0,0) is reset,
			// hidden and its Swapper flag cleared. GameObject.Find returns only active objects, so
			// a hidden point is skipped afterwards.
			if (GameObject.Find("point_two") != null) 
			{
				GameObject.Find("point_two").transform.localPosition = new Vector3 (0, 0, 0);
				GameObject.Find ("point_two").SetActive (false);
				GameObject.Find("Swapper").GetComponent<Swapper>().PTactive = false;
			}
			// The else pairs with the inner position test, so step 5 needs point_one present at
			// exactly local (2,0,0).
			if (GameObject.Find ("point_one") != null)
			if (GameObject.Find ("point_one").transform.localPosition != new Vector3 (2, 0, 0)) 
			{
				GameObject.Find ("point_one").transform.localPosition = new Vector3 (0, 0, 0);
				GameObject.Find ("point_one").SetActive (false);
				GameObject.Find("Swapper").GetComponent<Swapper>().POactive = false;
			} 
			else 
			{
					tapCount = 5;
					GameObject.Find("point_one").transform.localPosition = new Vector3(2,0,0);
					handDropPO.gameObject.SetActive(false);

						handTapPT.gameObject.SetActive(true);

						// Blocks 2 and 3 vanish and the grid cells under them are tagged
						// UnusedCell, the opposite of the UsedCell tag Unit sets; each block needs
						// a grid collider under it.
						block2.gameObject.SetActive(false);
						Collider2D gridCell2 = Physics2D.OverlapPoint(block2.transform.position, grid); 
						gridCell2.tag = "UnusedCell";
						
						block3.gameObject.SetActive(false);
						Collider2D gridCell3 = Physics2D.OverlapPoint(block3.transform.position, grid); 
						gridCell3.tag = "UnusedCell";
				GameObject.Find("Main Camera").GetComponent<Drop>().enabled = false;
			}
		}

		if(tapCount >= 5 && GameObject.Find("point_one") != null)
			GameObject.Find("point_one").GetComponent<PointOne>().pos2 = new Vector2(4, 6);


		// Step 7 does the same for point_two, with target local (1,2,0).
		if(tapCount == 7 && GameObject.Find("point_two") != null) 
		{
			if (GameObject.Find ("point_two").transform.localPosition != new Vector3 (1, 2, 0)) 
			{
				GameObject.Find ("point_two").transform.localPosition = new Vector3 (0, 0, 0);
				GameObject.Find ("point_two").SetActive (false);
				GameObject.Find("Swapper").GetComponent<Swapper>().PTactive = false;
			} 
			else 
			{
				tapCount = 8;
					handDropPT.gameObject.SetActive(false);
					handTapClose.gameObject.SetActive(true);
					GameObject.Find("Main Camera").GetComponent<Drop>().enabled = false;
			}
		}

		// A tap counts only when press and release hit colliders of the same name; for example,
		// pressing Swapper and releasing on empty space does nothing. The press result waits in a
		// field until the release.
		if(Input.GetMouseButtonDown (0))
		{
			pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			cell = Physics2D.OverlapPoint(pos, obj);
			cell2 = Physics2D.OverlapPoint(pos, icons);
		}
		if(Input.GetMouseButtonUp (0))
		{
			pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);	
			cellUp = Physics2D.OverlapPoint(pos, obj);
			cellUp2 = Physics2D.OverlapPoint(pos, icons);
			if (cell != null && cellUp != null && cell.name == cellUp.name) 
			{
				Debug.Log(cell.name);
				if (cell.name == "Swapper" && tapCount == 2) 
				{
					handTapSwapper.gameObject.SetActive(false);
					tapCount = 3;
					OrderCount.gameObject.SetActive(true);
					if(GameObject.Find("objectIcons"))
						GameObject.Find ("objectIcons").gameObject.SetActive(false);
					GameObject.Find("OrderCount").SendMessage("Link", cell.transform);
					cell.SendMessage("SelectOn");
					Rigidbody2D SwapperRB = GameObject.Find("Swapper").GetComponent<Rigidbody2D>();
					Destroy(SwapperRB);
					handTapPO.gameObject.SetActive(true);
					GameObject.Find("Audio").SendMessage("SelectPlay");
				}
			}
			
			if (cell2 != null && cellUp2 != null &&  cell2.name == cellUp2.name) 
			{
				if (cell2.name == "pointOneIcon" && tapCount == 3) 
				{
					GameObject.Find("OrderCount").SendMessage("PointOneClick");
					handTapPO.gameObject.SetActive(false);
					tapCount = 4;
					handDropPO.gameObject.SetActive(true);
					GameObject.Find("Main Camera").GetComponent<Drop>().enabled = true;
					GameObject.Find("Audio").SendMessage("RotatePlay");
				}
				
				// Tested before the step-5 branch, so the tap that sets 6 cannot also match here
				// in the same release; pointTwoIcon must be tapped twice.
				if (cell2.name == "pointTwoIcon" && tapCount == 6) 
				{
					GameObject.Find("OrderCount").SendMessage("PointTwoClick");
					handTapPT.gameObject.SetActive(false);
					tapCount = 7;
					handDropPT.gameObject.SetActive(true);
					GameObject.Find("Main Camera").GetComponent<Drop>().enabled = true;
					GameObject.Find("Audio").SendMessage("RotatePlay");
				}
				if (cell2.name == "pointTwoIcon" && tapCount == 5) 
				{
					GameObject.Find("Main Camera").GetComponent<Drop>().enabled = false;
					GameObject.Find("OrderCount").SendMessage("PointTwoClick");
					tapCount = 6;
					GameObject.Find("Audio").SendMessage("RotatePlay");
				}
				
				if (cell2.name == "done" && tapCount == 8) 
				{
					handTapClose.gameObject.SetActive(false);
					GameObject.Find("AllMenu").GetComponent<AllMenu>().iconPref.gameObject.SetActive(true);

					OrderCount.SendMessage("Done");
					tapCount = 9;
					handTapSeq.gameObject.SetActive(true);
				}
				
				if (cell2.name == "simulate" && tapCount == 9) 
				{
					Var.simulate = true;
					GameObject.Find("Main Camera").SendMessage("SimulateMode");
					handTapSeq.gameObject.SetActive(false);
					handTapPlay.gameObject.SetActive(true);
					tapCount = 10;
					GameObject.Find("Audio").SendMessage("BrowseMenuPlay");
				}
				
				if (cell2.name == "play" && tapCount == 10) 
				{
					tapCount = 11;
					// In step mode the first simulation step is released too; speed is 2 either
					// way.
					if(Var.step == true)
						Var.nextStep = true;
					Var.speed = 2;

					handTapPlay.gameObject.SetActive(false);
					GameObject.Find("SimulateMenu").SendMessage("Play1Active");
					GameObject.Find("Audio").SendMessage("PlayPlay");
				}

				if (cell2.name == "CompleteAlert" && tapCount == 11) 
				{
					tapCount = 12;
					GameObject.Find("Main Camera").SendMessage("CompleteLevel");
					handTapComplete.gameObject.SetActive(false);
				}
				
				// Module tutorial popups close on a tap at any step.
				if (cell2.name == "tutorPushPull" || cell2.name == "tutorSwapper") 
				{
					cell2.gameObject.SetActive(false);
					GameObject.Find("Main Camera").GetComponent<Drag>().enabled = false;
				}
			}
		}
	}

	public virtual System.Collections.IEnumerator DroppedName (string n)
	{
		// A Swapper dropped before PushPull is removed. Its transform is still readable after
		// Destroy because destruction is deferred, and the module count is refreshed a frame
		// later, once the object is gone.
		if (n == "Swapper" && tapCount == 0) 
		{
			GameObject sw = GameObject.Find("Swapper");
			Destroy(sw.gameObject);
			Collider2D gridCell3 = Physics2D.OverlapPoint(sw.transform.position, grid); 
			gridCell3.tag = "UnusedCell";
			yield return null;
			GameObject.Find("Main Camera").SendMessage("SetModulsCount");
		}
	

		// A PushPull drop moves to step 1: block1 vanishes, its grid cell is freed and the Swapper
		// hint appears.
		if (n == "PushPull" && tapCount == 0) 
		{
			tapCount = 1;
			handDropPush1.gameObject.SetActive(false);
			
			block1.gameObject.SetActive(false);
			CellGizmo2.gameObject.SetActive(true);
			Collider2D gridCell2 = Physics2D.OverlapPoint(block1.transform.position, grid); 
			gridCell2.tag = "UnusedCell";

			handDropSwapper.gameObject.SetActive(true);		
		}
		
		// A Swapper drop at step 1 moves to step 2 and turns off all three camera input components
		// before the Swapper tap.
		if (n == "Swapper" && tapCount == 1)
		{
			tapCount = 2;
			handDropSwapper.gameObject.SetActive(false);
			handTapSwapper.gameObject.SetActive(true);
			GameObject.Find("Main Camera").GetComponent<Drop>().enabled = false;
			GameObject.Find("Main Camera").GetComponent<Drag>().enabled = false;
			GameObject.Find("Main Camera").GetComponent<ClickOptions>().enabled = false;
		}

		if (n == "CompleteAlert")
		{
		}
	}
}
