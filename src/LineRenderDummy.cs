/*
 * Draws a line between two pointer transforms. Both endpoints are refreshed in LateUpdate, so the
 * line follows the pointers after they move.
 */
using UnityEngine;

[System.Serializable]
public class LineRenderDummy : MonoBehaviour {

	 private LineRenderer lineRenderer;
	
	public Transform PointerStart  ;
	public Transform PointerFinish  ;
	
	public virtual void  Start (){
		lineRenderer = GetComponent<LineRenderer>();
		lineRenderer.enabled = true ;
		lineRenderer.sortingOrder = 2;
		lineRenderer.sortingLayerID = 1;
	}
	
	public virtual void  Update (){
	}

	public virtual void  LateUpdate (){
		// The LineRenderer needs at least two positions: index 0 is the start and index 1 the
		// finish.
		lineRenderer.SetPosition (0, PointerStart.transform.position)  ;
		lineRenderer.SetPosition (1, PointerFinish.transform.position)  ;
	}
}
