/*
 * Spins this object about the negative z axis by Time.deltaTime degrees each frame, which is one
 * degree per second at any frame rate.
 */
using UnityEngine;

public class rot_inside : MonoBehaviour {



	public float angle;
	public float time;
	public float timer;
	

	public rot_inside () {
		
	}
	
	public void Start () {

		angle = this.transform.rotation.eulerAngles.z;
		time = 2;

	}
	public void Main(){
				
	}
	
	// Update is called once per frame
	public void Update () {
		time = Time.deltaTime;
		this.transform.Rotate(new Vector3(0f, 0f, -1f), time);		

	}
	

}
