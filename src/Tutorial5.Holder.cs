/*
 * Holds the T5 transform, which CameraController activates to show the fifth tutorial.
 */
using UnityEngine;

public partial class Tutorial5 : MonoBehaviour {

	public Transform T5;
	
	public Tutorial5 () {
		
	}
	
	public void Main(){
				
	}

	
} 
