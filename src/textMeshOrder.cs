/*
 * At start, moves this TextMesh's renderer onto the sorting layer with ID 1.
 */
using UnityEngine;

public class textMeshOrder : MonoBehaviour {
	
	public textMeshOrder () {
		
	}
	public void Main(){
				
	}
	
	public void Start () 
	{
		gameObject.GetComponent<TextMesh>().GetComponent<Renderer>().sortingLayerID = 1;
		
	}
	
	public void Update () {}

	
} 
