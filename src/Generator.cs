/*
 * Places a unit on the cell under this object when that cell is free. It also manages one preview
 * dummy and an error indicator. Start marks the grid cell beneath as used. Generate and
 * GenerateSilence first remove any existing DummyUnit_W, then spawn an effect and a Unit_W only if
 * nothing on the obj mask overlaps this position; only Generate plays a sound. Trigger hits from
 * objects tagged Obj or Block set the shared Var.collision flag and show Error, which Update hides
 * once that flag clears.
 */
using UnityEngine;

[System.Serializable]
public class Generator : MonoBehaviour {

	/// <summary>
	/// Both values are passed as layer mask arguments to Physics2D.OverlapPoint.
	/// </summary>
	private int obj = 512;
	private int grid = 256;

	public Collider2D cell;
	public Collider2D gridCell;

	public Transform UnitPref;
	public Transform DummyUnitPref;
	public Transform generateFxPref;

	public Transform go;

	public Transform Error;
	public bool errCheck;

	public virtual void  Start (){
		// A collider on the grid mask must lie at this position, since gridCell is used without a
		// null check.
		gridCell = Physics2D.OverlapPoint (gameObject.transform.position, grid);
		gridCell.tag = "UsedCell";
	}
	
	public virtual void  Update (){
		// Only ErrorOn sets errCheck, so Update hides the indicator once, on the first frame after
		// Var.collision is cleared.
		if(!Var.collision && errCheck){
			errCheck = false;
			ErrorOff();
		}
	}
	public virtual void  Generate (){
		if (GameObject.Find("DummyUnit_W")) {go = GameObject.Find("DummyUnit_W").transform;}
		// go may still hold the last spawned Unit_W, so the name test keeps a real unit from being
		// destroyed.
		if(go != null && go.name == "DummyUnit_W"){Destroy(go.gameObject);}
		
		cell = Physics2D.OverlapPoint (gameObject.transform.position, obj);
		if (cell == null) {
			Instantiate(generateFxPref, gameObject.transform.position, Quaternion.identity);
			go = Instantiate(UnitPref, gameObject.transform.position, Quaternion.identity);
			go.name = "Unit_W";
			GameObject.Find("Audio").SendMessage("NodeGeneratePlay");

		}
	}
	
	public virtual void  GenerateSilence (){
		if (GameObject.Find("DummyUnit_W")) {go = GameObject.Find("DummyUnit_W").transform;}
		if(go != null && go.name == "DummyUnit_W"){Destroy(go.gameObject);}
		
		cell = Physics2D.OverlapPoint (gameObject.transform.position, obj);
		if (cell == null) {
			Instantiate(generateFxPref, gameObject.transform.position, Quaternion.identity);
			go = Instantiate(UnitPref, gameObject.transform.position, Quaternion.identity);
			go.name = "Unit_W";
		}
	}
	
	public virtual void  GenerateDummy (){
		go = Instantiate(DummyUnitPref, gameObject.transform.position, Quaternion.identity);
		go.name = "DummyUnit_W";
	}
	
	public virtual void  OnTriggerEnter2D ( Collider2D coll  ){
	    if(coll.tag == "Obj" || coll.tag == "Block"){
			print("Collision!!!");
			Var.collision = true;
			ErrorOn();
		}
	}

	public virtual void  ErrorOn (){
		Error.gameObject.SetActive(true);
		errCheck = true;
	}
	
	public virtual void  ErrorOff (){
		Error.gameObject.SetActive(false);
	}

}
