/*
 * Shows the generator.png icon at this object's position in the scene view.
 */
using UnityEngine;

[System.Serializable]
public class GizmoGenerator : MonoBehaviour {

	 public virtual void  OnDrawGizmos (){
         Gizmos.DrawIcon (transform.position, "generator.png");
    }
}
