/*
 * Shows the collector.png icon at this object's position in the scene view.
 */
using UnityEngine;

[System.Serializable]
public class GizmoCollector : MonoBehaviour {

	 public virtual void  OnDrawGizmos (){
         Gizmos.DrawIcon (transform.position, "collector.png");
    }
}
