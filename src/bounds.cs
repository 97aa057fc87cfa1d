/*
 * Draws in the editor a white wire sphere around the renderer's bounding box, with the box's
 * half-diagonal as its radius.
 */
using System;
using UnityEngine;

[Serializable]
public class bounds : MonoBehaviour {

	public virtual void OnDrawGizmos()
	{
		Vector3 center = GetComponent<Renderer>().bounds.center;
		float radius = GetComponent<Renderer> ().bounds.extents.magnitude;
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere(center, radius); 
	}
}
