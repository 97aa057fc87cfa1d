/*
 * Marks a placed unit's grid cell as used and shows its Error marker when its trigger touches a
 * module, block or white unit. The marker is hidden once the shared Var.collision flag is cleared.
 */
using System;
using UnityEngine;

[Serializable]
public class Unit : MonoBehaviour {
	
	int grid = 1 << 8;  //8 layer - grid
	int obj = 1 << 9; //9 layer - objects
	int unit = 1 << 13;  //13 layer unit
	public Sprite Unit_W; //withe sprite
	public Sprite Unit_R; //red sprite
	public Sprite Unit_B; //blue sprite
	public Transform Error;

	public Collider2D gridCell;
	public Collider2D cell;
	
	public bool errCheck;

	
	public virtual void Start () 
	{
		gridCell = Physics2D.OverlapPoint(gameObject.transform.position, grid); 
		gridCell.tag = "UsedCell";
	}

	public virtual void Update () 
	{
		// errCheck makes ErrorOff run once per error rather than every frame.
		if(!Var.collision && errCheck == true)
		{
			errCheck = false;
			ErrorOff();
		}
	
	}
	
	public virtual void RP ()
	{
	}
	
	public virtual void ErrorOn()
	{
		Error.gameObject.SetActive(true);
		errCheck = true;
	}
	
	public virtual void ErrorOff()
	{
		Error.gameObject.SetActive(false);
	}
	
	//Collecting
	public virtual void Collect()
	{
		// Forwards Collect, with this object's name, to a Unit-tagged collider at the same point
		// on the unit layer.
		cell = Physics2D.OverlapPoint(gameObject.transform.position, unit);
		if (cell != null && cell.tag == "Unit" )
			cell.SendMessage("Collect", gameObject.name);
	}

	//1-error triger
	public virtual void OnTriggerEnter2D(Collider2D coll) 
	{
		if(coll.tag == "Obj" || coll.tag == "Block" || coll.name == "Unit_W" ){
			print("Collision!!!");
			Var.collision = true;
			ErrorOn();
		}
	}	


	//2-behaviours
	public virtual void Switch()
	{}

}
