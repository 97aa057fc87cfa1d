using UnityEngine;

public class Tutorial5 : MonoBehaviour {

	/// <summary>
	/// CameraController activates this when nc is 32 and Tutor5 is not yet set.
	/// </summary>
	public Transform T5;
	
	public Tutorial5 () {
		
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Main(){
				
	}

	
} 
