/*
 * Edit panel for one selected module. Link binds it to a module and picks the visible controls and
 * icon sprites by the module's object name; every handler afterwards works on that currentObj, so
 * Link must run first. Changes go to the module through SendMessage while the panel's TextMesh
 * labels and sprites are updated to match. Swapper modules get a separate button set whose two
 * point icons cycle through states kept in PointOneStat and PointTwoStat.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

[System.Serializable]
public class OrderCount : MonoBehaviour {
	/// <summary>
	/// Layer mask for the OverlapPoint lookup in Recycle; only colliders on those layers count as
	/// the cell.
	/// </summary>
	private int grid = 256;
	
	public Transform Order;
	public Transform SwitchCounter;
	public int orderCounter;
	public int maxCount;
	public int switchMaxCount;
	public GameObject[] Objects;
	public Transform currentObj;
	public float cellCurrentAngle;
	public Collider2D gridCell;

	public Transform RP_icon;
	public Transform Switch_icon;
	public Transform Buttons;
	public Transform SwapperButtons;
	public Sprite RP_red;
	public Sprite RP_green;
	public Sprite SwitchRed;
	public Sprite SwitchGreen;

	public Sprite SwapperSpriteDefault;
	public Sprite SwapperSpriteArrow;
	/// <summary>
	/// Swapper point states: 0 is the default sprite; 1 to 4 show the arrow at 0, 270, 180 and 90
	/// degrees, matching SwapperSet and the click handlers.
	/// </summary>
	public int PointOneStat;
	public int PointTwoStat;

	void Start () {
	}
	
	void Update () {
	}
	
	/// <summary>
	/// Rebuilds the panel for ord, whose OrderVar supplies the order shown. RP_icon starts visible
	/// and is hidden again for RP and Switcher; for the four movable kinds its sprite is red or
	/// green from the module's red flag.
	/// </summary>
	public void Link (Transform ord) {
		RP_icon.gameObject.SetActive(true);
		Switch_icon.gameObject.SetActive(false);
		orderCounter = ord.GetComponent<OrderVar>().orderCounter;
		Order.GetComponent<TextMesh>().text = "" + orderCounter;
		currentObj = ord;
		if (ord.name == "Swapper") {
			Buttons.gameObject.SetActive(false);
			SwapperButtons.gameObject.SetActive(true);
			// GameObject.Find in SwapperSet returns only active objects, so it finds the point
			// icons only while they are active.
			SwapperSet();
		} else {
			Buttons.gameObject.SetActive(true);
			SwapperButtons.gameObject.SetActive(false);
		}

		if (ord.name == "Switcher") {
			RP_icon.gameObject.SetActive(false);
			Switch_icon.gameObject.SetActive(true);
			switchMaxCount = currentObj.GetComponent<Switcher>().switchCountMax;
			SwitchCounter.GetComponent<TextMesh>().text = "" + switchMaxCount;
			// Zero shows the red switch sprite and any positive count the green one; the switch
			// arrows repeat this check.
			if (switchMaxCount == 0) {
				Switch_icon.GetComponent<SpriteRenderer>().sprite = SwitchRed;	
			}
			if (switchMaxCount > 0) {
				Switch_icon.GetComponent<SpriteRenderer>().sprite = SwitchGreen;					
			}
		}

		if (ord.name == "RP" || ord.name == "Switcher") RP_icon.gameObject.SetActive(false);
		if (currentObj.name == "PushPull") {if (currentObj.GetComponent<PushPull>().red==true){RP_icon.GetComponent<SpriteRenderer>().sprite = RP_red;}else{RP_icon.GetComponent<SpriteRenderer>().sprite = RP_green;}}
		if (currentObj.name == "Rotator") {if (currentObj.GetComponent<Rotator>().red==true){RP_icon.GetComponent<SpriteRenderer>().sprite = RP_red;}else{RP_icon.GetComponent<SpriteRenderer>().sprite = RP_green;}}
		if (currentObj.name == "Mover") {if (currentObj.GetComponent<Mover>().red==true){RP_icon.GetComponent<SpriteRenderer>().sprite = RP_red;}else{RP_icon.GetComponent<SpriteRenderer>().sprite = RP_green;}}
		if (currentObj.name == "Spiner") {if (currentObj.GetComponent<Spiner>().red==true){RP_icon.GetComponent<SpriteRenderer>().sprite = RP_red;}else{RP_icon.GetComponent<SpriteRenderer>().sprite = RP_green;}}
	}

	/// <summary>
	/// The upper bound is recounted from all Obj-tagged objects on every press, so it follows added
	/// or deleted modules.
	/// </summary>
	public void UpArrow () {
		Objects = GameObject.FindGameObjectsWithTag("Obj");
		maxCount=Objects.Length;
		if (orderCounter < maxCount){
			orderCounter++;
			currentObj.SendMessage("SetOrder", orderCounter);
			Order.GetComponent<TextMesh>().text = "" + orderCounter;
			}
		// Also pulls a stale value down: orderCounter 7 with 5 Obj objects becomes 5. When the
		// first branch has just reached maxCount, the same number is sent again.
		if (orderCounter >= maxCount) {
			orderCounter = maxCount;
			currentObj.SendMessage("SetOrder", orderCounter);
			Order.GetComponent<TextMesh>().text = "" + orderCounter;
		}

		GameObject.Find("Audio").SendMessage("ArrowClickPlay");
	}
	
	/// <summary>
	/// The floor of 1 keeps orders 1-based; the click sound plays even when nothing changes.
	/// </summary>
	public void DownArrow () {
		if (orderCounter > 1){
			orderCounter--;
			currentObj.SendMessage("SetOrder", orderCounter);
			Order.GetComponent<TextMesh>().text = "" + orderCounter;	
			}
		GameObject.Find("Audio").SendMessage("ArrowClickPlay");
	}

	/// <summary>
	/// Re-reads switchCountMax from the Switcher before stepping, so the panel never works from a
	/// stale copy; at 12 the press changes nothing.
	/// </summary>
	public void SwitchUpArrow () {
		switchMaxCount = currentObj.GetComponent<Switcher>().switchCountMax;
		if (switchMaxCount < 12){
			switchMaxCount++;
			currentObj.SendMessage("SetCountMax", switchMaxCount);
			SwitchCounter.GetComponent<TextMesh>().text = "" + switchMaxCount;
			if (switchMaxCount == 0) {
				Switch_icon.GetComponent<SpriteRenderer>().sprite = SwitchRed;	
			}
			if (switchMaxCount > 0) {
				Switch_icon.GetComponent<SpriteRenderer>().sprite = SwitchGreen;					
			}
			}
	}
	
	/// <summary>
	/// Same as SwitchUpArrow with a floor of 0.
	/// </summary>
	public void SwitchDownArrow () {
		switchMaxCount = currentObj.GetComponent<Switcher>().switchCountMax;
		if (switchMaxCount > 0){
			switchMaxCount--;
			currentObj.SendMessage("SetCountMax", switchMaxCount);
			SwitchCounter.GetComponent<TextMesh>().text = "" + switchMaxCount;	
			if (switchMaxCount == 0) {
				Switch_icon.GetComponent<SpriteRenderer>().sprite = SwitchRed;	
			}
			if (switchMaxCount > 0) {
				Switch_icon.GetComponent<SpriteRenderer>().sprite = SwitchGreen;					
			}
			}
	}

	public void RotLeft () {
		currentObj.transform.rotation = currentObj.transform.rotation  * Quaternion.Euler(0, 0, 90);

		// eulerAngles.z lies in 0..360 and carries float drift; snapping to the exact quarter
		// stops error building up over many turns. A value that rounds to 360 snaps to 0.
		cellCurrentAngle=currentObj.transform.rotation.eulerAngles.z;
		if (Mathf.Approximately(Mathf.Round(cellCurrentAngle) % 360, 0)) {
			currentObj.transform.rotation = Quaternion.Euler(0, 0, 0);
		}
		// Example: a raw z of 89.99998 rounds to 90 and is replaced by exactly 90; a z that rounds
		// to no quarter is kept.
		if (Mathf.Approximately(Mathf.Round(cellCurrentAngle), 90)) {
			currentObj.transform.rotation = Quaternion.Euler(0, 0, 90);
		}
		if (Mathf.Approximately(Mathf.Round(cellCurrentAngle), 180)) {
			currentObj.transform.rotation = Quaternion.Euler(0, 0, 180);
		}
		if (Mathf.Approximately(Mathf.Round(cellCurrentAngle), 270)) {
			currentObj.transform.rotation = Quaternion.Euler(0, 0, 270);
		}
		GameObject.Find("Audio").SendMessage("RotatePlay");
	}

	/// <summary>
	/// Same as RotLeft but composes -90 degrees; eulerAngles still reports 0..360, so a turn from 0
	/// lands near 270 and snaps there.
	/// </summary>
	public void RotRight () {
		currentObj.transform.rotation = currentObj.transform.rotation  * Quaternion.Euler(0, 0, -90);

		cellCurrentAngle=currentObj.transform.rotation.eulerAngles.z;
		if (Mathf.Approximately(Mathf.Round(cellCurrentAngle) % 360, 0)) {
			currentObj.transform.rotation = Quaternion.Euler(0, 0, 0);
		}
		if (Mathf.Approximately(Mathf.Round(cellCurrentAngle), 90)) {
			currentObj.transform.rotation = Quaternion.Euler(0, 0, 90);
		}
		if (Mathf.Approximately(Mathf.Round(cellCurrentAngle), 180)) {
			currentObj.transform.rotation = Quaternion.Euler(0, 0, 180);
		}
		if (Mathf.Approximately(Mathf.Round(cellCurrentAngle), 270)) {
			currentObj.transform.rotation = Quaternion.Euler(0, 0, 270);
		}
		GameObject.Find("Audio").SendMessage("RotatePlay");
	}

	/// <summary>
	/// Must be started with StartCoroutine, as a plain call only creates the iterator. The module's
	/// red flag is read one frame after the RP message, so changes it makes during that frame show
	/// on RP_icon.
	/// </summary>
	public IEnumerator RP () {
		currentObj.SendMessage("RP");
		yield return null;
		if (currentObj.name == "PushPull") {if (currentObj.GetComponent<PushPull>().red==true){RP_icon.GetComponent<SpriteRenderer>().sprite = RP_red;}else{RP_icon.GetComponent<SpriteRenderer>().sprite = RP_green;}}
		if (currentObj.name == "Rotator") {if (currentObj.GetComponent<Rotator>().red==true){RP_icon.GetComponent<SpriteRenderer>().sprite = RP_red;}else{RP_icon.GetComponent<SpriteRenderer>().sprite = RP_green;}}
		if (currentObj.name == "Mover") {if (currentObj.GetComponent<Mover>().red==true){RP_icon.GetComponent<SpriteRenderer>().sprite = RP_red;}else{RP_icon.GetComponent<SpriteRenderer>().sprite = RP_green;}}
		if (currentObj.name == "Spiner") {if (currentObj.GetComponent<Spiner>().red==true){RP_icon.GetComponent<SpriteRenderer>().sprite = RP_red;}else{RP_icon.GetComponent<SpriteRenderer>().sprite = RP_green;}}
		GameObject.Find("Audio").SendMessage("RPPlay");
	}

	/// <summary>
	/// Needs a collider on the grid layers at the module's position; that cell is retagged
	/// UnusedCell. Destroy takes effect at the end of the frame, so the one-frame wait lets the
	/// camera's SetModulsCount run after the module is gone.
	/// </summary>
	public IEnumerator Recycle () {
		gridCell = Physics2D.OverlapPoint(currentObj.transform.position, grid);
		gridCell.tag = "UnusedCell";
		Destroy(currentObj.gameObject);
		yield return null;
		GameObject.Find("Main Camera").SendMessage("SetModulsCount");
		// Deactivating this object stops the coroutine only at its next yield, so the sound below
		// still plays.
		gameObject.SetActive(false);
		GameObject.Find("Audio").SendMessage("DeleteModPlay");
	}

	public void Done () {
		currentObj.SendMessage("SelectOff");
		gameObject.SetActive(false);
		GameObject.Find("Audio").SendMessage("ConfirmPlay");
	}

	public void Switch () {
		currentObj.SendMessage("Switch");
	}

	/// <summary>
	/// Loads the Swapper's stored point settings into the icons and stat fields. Rotations map to
	/// states as 0→1, 270→2, 180→3, 90→4; any other angle turns the icon but leaves the stat as it
	/// was. The active flags are tested last, so an inactive point shows the default sprite
	/// whatever its sprite name.
	/// </summary>
	public void SwapperSet () {
		GameObject pointOneIcon = GameObject.Find("pointOneIcon");
		GameObject pointTwoIcon = GameObject.Find("pointTwoIcon");
		int pOrot = currentObj.GetComponent<Swapper>().pointOneRot;
		int pTrot = currentObj.GetComponent<Swapper>().pointTwoRot;

		if (currentObj.GetComponent<Swapper>().pointOneSprite == "sprites2_30") {
			pointOneIcon.GetComponent<SpriteRenderer>().sprite = SwapperSpriteDefault;
			PointOneStat = 0;
		}
		if (currentObj.GetComponent<Swapper>().pointOneSprite == "sprites2_31") {
			pointOneIcon.GetComponent<SpriteRenderer>().sprite = SwapperSpriteArrow;
			pointOneIcon.transform.rotation = Quaternion.Euler(0, 0, pOrot);
			if (pOrot ==0) 			PointOneStat = 1;
			if (pOrot == 90) 		PointOneStat = 4;
			if (pOrot == 180) 		PointOneStat = 3;
			if (pOrot == 270) 		PointOneStat = 2;
		}

		if (currentObj.GetComponent<Swapper>().pointTwoSprite == "sprites2_30") {
			pointTwoIcon.GetComponent<SpriteRenderer>().sprite = SwapperSpriteDefault;
			PointTwoStat = 0;
		}
		if (currentObj.GetComponent<Swapper>().pointTwoSprite == "sprites2_31") {
			pointTwoIcon.GetComponent<SpriteRenderer>().sprite = SwapperSpriteArrow;
			pointTwoIcon.transform.rotation = Quaternion.Euler(0, 0, pTrot);
			if (pTrot ==0) 			PointTwoStat = 1;
			if (pTrot == 90) 		PointTwoStat = 4;
			if (pTrot == 180) 		PointTwoStat = 3;
			if (pTrot == 270) 		PointTwoStat = 2;
		}

		if (currentObj.GetComponent<Swapper>().POactive == false ) {
			pointOneIcon.GetComponent<SpriteRenderer>().sprite = SwapperSpriteDefault;
			PointOneStat = 0;
		}
		if (currentObj.GetComponent<Swapper>().PTactive == false ) {
			pointTwoIcon.GetComponent<SpriteRenderer>().sprite = SwapperSpriteDefault;
			PointTwoStat = 0;
		}
	}

	/// <summary>
	/// Steps point one through 0, 1, 2, 3, 4 and back to 0: from 4 the increment gives 5, which
	/// wraps to 0. Only state 1 sets the arrow sprite, so states 2 to 4 rely on it and just rotate;
	/// state 0 restores the default sprite at 0 degrees. Nothing is sent to the module here.
	/// </summary>
	public void PointOneClick () {
		GameObject pointOneIcon = GameObject.Find("pointOneIcon");
		PointOneStat++;
		if (PointOneStat > 4) PointOneStat = 0;
		if (PointOneStat == 0) {
			pointOneIcon.GetComponent<SpriteRenderer>().sprite = SwapperSpriteDefault;
			pointOneIcon.transform.rotation = Quaternion.Euler(0, 0, 0);	
		}
		if (PointOneStat == 1) pointOneIcon.GetComponent<SpriteRenderer>().sprite = SwapperSpriteArrow;
		if (PointOneStat == 1) pointOneIcon.transform.rotation = Quaternion.Euler(0, 0, 0);
		if (PointOneStat == 4) pointOneIcon.transform.rotation = Quaternion.Euler(0, 0, 90);
		if (PointOneStat == 3) pointOneIcon.transform.rotation = Quaternion.Euler(0, 0, 180);
		if (PointOneStat == 2) pointOneIcon.transform.rotation = Quaternion.Euler(0, 0, 270);
	}

	/// <summary>
	/// Same five-state cycle as PointOneClick, for pointTwoIcon and PointTwoStat.
	/// </summary>
	public void PointTwoClick () {
		GameObject pointTwoIcon = GameObject.Find("pointTwoIcon");
		PointTwoStat++;
		if (PointTwoStat > 4) PointTwoStat = 0;
		if (PointTwoStat == 0) {
			pointTwoIcon.GetComponent<SpriteRenderer>().sprite = SwapperSpriteDefault;
			pointTwoIcon.transform.rotation = Quaternion.Euler(0, 0, 0);	
		}
		if (PointTwoStat == 1) pointTwoIcon.GetComponent<SpriteRenderer>().sprite = SwapperSpriteArrow;
		if (PointTwoStat == 1) pointTwoIcon.transform.rotation = Quaternion.Euler(0, 0, 0);
		if (PointTwoStat == 4) pointTwoIcon.transform.rotation = Quaternion.Euler(0, 0, 90);
		if (PointTwoStat == 3) pointTwoIcon.transform.rotation = Quaternion.Euler(0, 0, 180);
		if (PointTwoStat == 2) pointTwoIcon.transform.rotation = Quaternion.Euler(0, 0, 270);
	}

	/// <summary>
	/// Opens the tutorial matching the module's name; a name outside the seven listed opens none,
	/// but the tutor sound still plays.
	/// </summary>
	public void ModuleHelp () {
		if (currentObj.name == "PushPull")  GameObject.Find("AllTutorials").GetComponent<AllTutorials>().PushPullTutor.gameObject.SetActive(true);
		if (currentObj.name == "Rotator")   GameObject.Find("AllTutorials").GetComponent<AllTutorials>().RotatorTutor.gameObject.SetActive(true);
		if (currentObj.name == "Mover")     GameObject.Find("AllTutorials").GetComponent<AllTutorials>().MoverTutor.gameObject.SetActive(true);
		if (currentObj.name == "Spiner")    GameObject.Find("AllTutorials").GetComponent<AllTutorials>().SpinerTutor.gameObject.SetActive(true);
		if (currentObj.name == "RP")        GameObject.Find("AllTutorials").GetComponent<AllTutorials>().RPTutor.gameObject.SetActive(true);
		if (currentObj.name == "Switcher")  GameObject.Find("AllTutorials").GetComponent<AllTutorials>().SwitcherTutor.gameObject.SetActive(true);
		if (currentObj.name == "Swapper")   GameObject.Find("AllTutorials").GetComponent<AllTutorials>().SwapperTutor.gameObject.SetActive(true);

		GameObject.Find("Audio").SendMessage("TutorPlay");
	}
}
