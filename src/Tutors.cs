/*
 * Acts as an exclusive tutorial panel. Enabling it disables the camera's Drag and Drop and hides
 * every other object tagged Tutorial or SoundMenu; disabling it restores Drag and Drop, and it
 * hides itself once no camera renders it.
 */
using System;
using UnityEngine;

[Serializable]
public class Tutors : MonoBehaviour {

	public GameObject[] go; 

	public virtual void Start () 
	{
	}
	
	public virtual void Update () 
	{
	}

	public virtual void OnEnable()
	{
		GameObject.Find("Main Camera").GetComponent<Drag>().enabled = false;
		GameObject.Find("Main Camera").GetComponent<Drop>().enabled = false;

		go = GameObject.FindGameObjectsWithTag("Tutorial");
		for (int i = 0, n = go.Length; i < n; i++){
			// Skips this object so it does not deactivate itself.
			if(go[i] != this.gameObject)
				go[i].gameObject.SetActive(false);
		}

		go = GameObject.FindGameObjectsWithTag("SoundMenu");
		for (int i = 0, n = go.Length; i < n; i++){
			if(go[i] != this.gameObject)
				go[i].gameObject.SetActive(false);
		}
	}

	public virtual void OnDisable()
	{
		GameObject.Find("Main Camera").GetComponent<Drag>().enabled = true;
		GameObject.Find("Main Camera").GetComponent<Drop>().enabled = true;
	}

	public virtual void OnBecameInvisible()
	{
		this.gameObject.SetActive(false);
	}
}
