/*
 * Lets number keys 0 to 9 load the scene named by that digit.
 */
using System;
using UnityEngine;

[Serializable]
public class buttons : MonoBehaviour {

	public virtual void Start () {
	
	}
	
	public virtual void Update () {

		// GetKey is true on every frame the key is held, so the load is requested on each of those
		// frames.
		if(Input.GetKey(KeyCode.Alpha1))
			Application.LoadLevel("1");
		
		if(Input.GetKey(KeyCode.Alpha2))
			Application.LoadLevel("2");
		
		if(Input.GetKey(KeyCode.Alpha3))
			Application.LoadLevel("3");

		if(Input.GetKey(KeyCode.Alpha4))
			Application.LoadLevel("4");
		
		if(Input.GetKey(KeyCode.Alpha5))
			Application.LoadLevel("5");
		
		if(Input.GetKey(KeyCode.Alpha6))
			Application.LoadLevel("6");
		
		if(Input.GetKey(KeyCode.Alpha7))
			Application.LoadLevel("7");
		
		if(Input.GetKey(KeyCode.Alpha8))
			Application.LoadLevel("8");
		
		if(Input.GetKey(KeyCode.Alpha9))
			Application.LoadLevel("9");
		
		if(Input.GetKey(KeyCode.Alpha0))
			Application.LoadLevel("0");
	}
}
