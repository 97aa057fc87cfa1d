/*
 * Shows the block.png icon at this object's position in the scene view.
 */
using UnityEngine;

[System.Serializable]
public class GizmoBlock : MonoBehaviour {

	
	 public virtual void  OnDrawGizmos (){
         Gizmos.DrawIcon (transform.position, "block.png");
    }
}
