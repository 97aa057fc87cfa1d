/*
 * Turns the 2D colliders of seven module icon objects on or off as a group. Each icon is looked up
 * by name, and any icon that GameObject.Find does not return, inactive ones included, is skipped.
 * Both methods end by sending ResetCells to the object named Main Camera, so every toggle is
 * followed by that reset.
 */
using UnityEngine;

public class objIconsCollider : MonoBehaviour {


	
	public objIconsCollider () {
	
	}
	public void Main(){
				
	}

	void Start () {
	
	}
	
	public void ActivateColliders(int c){
		GameObject target = null;
		// Each Find searches the scene by exact name, so an icon object that is renamed quietly
		// drops out of the group.
		target = GameObject.Find("pusher_icon");
		if (target != null) target.GetComponent<Collider2D>().enabled = true;
		
		target = GameObject.Find("rotator_icon");
		if (target != null) target.GetComponent<Collider2D>().enabled = true;
		
		target = GameObject.Find("mover_icon");
		if (target != null) target.GetComponent<Collider2D>().enabled = true;

		target = GameObject.Find("spiner_icon");
		if (target != null) target.GetComponent<Collider2D>().enabled = true;
		
		target = GameObject.Find("rp_icon");
		if (target != null) target.GetComponent<Collider2D>().enabled = true;
		
		target = GameObject.Find("switcher_icon");
		if (target != null) target.GetComponent<Collider2D>().enabled = true;
		
		target = GameObject.Find("swapper_icon");
		if (target != null) target.GetComponent<Collider2D>().enabled = true;

		GameObject.Find("Main Camera").SendMessage("ResetCells");
	}
	
	/// <summary>
	/// Mirrors ActivateColliders with the same seven names; the two lists have to be kept in step.
	/// </summary>
	public void DeActivateColliders(int c){
		GameObject target = null;
		target = GameObject.Find("pusher_icon");
		if (target != null) target.GetComponent<Collider2D>().enabled = false;
		
		target = GameObject.Find("rotator_icon");
		if (target != null) target.GetComponent<Collider2D>().enabled = false;
		
		target = GameObject.Find("mover_icon");
		if (target != null) target.GetComponent<Collider2D>().enabled = false;

		target = GameObject.Find("spiner_icon");
		if (target != null) target.GetComponent<Collider2D>().enabled = false;
		
		target = GameObject.Find("rp_icon");
		if (target != null) target.GetComponent<Collider2D>().enabled = false;
		
		target = GameObject.Find("switcher_icon");
		if (target != null) target.GetComponent<Collider2D>().enabled = false;
		
		target = GameObject.Find("swapper_icon");
		if (target != null) target.GetComponent<Collider2D>().enabled = false;
		
		GameObject.Find("Main Camera").SendMessage("ResetCells");
	}
		 

	

	
		
}
