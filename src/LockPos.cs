/*
 * Keeps this object at a fixed offset from target2. The offset is captured in Awake, shifted 0.04
 * right and 0.04 down, and reapplied each LateUpdate.
 */
using UnityEngine;

[System.Serializable]
public class LockPos : MonoBehaviour {

	public Transform target2;
	public float posX;
	public float posY;
	public float posZ;
	
	public virtual void  Awake (){
		// Example: target at (1,1) and this object at (0,0) give posX 0.96 and posY 1.04, so
		// LateUpdate places this object at (0.04,-0.04).
		posX = target2.position.x - transform.position.x - 0.04f;
		posY = target2.position.y - transform.position.y + 0.04f;
		posZ = target2.position.z - transform.position.z;
	}
	
	public virtual void  LateUpdate (){
		// Each axis is written separately because Transform.position returns a copy that must be
		// assigned back.
		var x = target2.position.x - posX;
		var posA = transform.position;
		posA.x = x;
		transform.position = posA;
		var y = target2.position.y - posY;
		var posB = transform.position;
		posB.y = y;
		transform.position = posB;
		var z = target2.position.z - posZ;
		var posC = transform.position;
		posC.z = z;
		transform.position = posC;
	}
}
