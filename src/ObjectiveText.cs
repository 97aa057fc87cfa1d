/*
 * Types a fixed instruction onto the attached TextMesh one character at a time. Start loads the
 * message and calls Write to split it and arm the reveal; Update appends characters until the
 * array is used up, then enables the MainObjective collider and the camera's ClickOptions;
 * disabling hands control to the Tutor object's Tutorial1.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ObjectiveText : MonoBehaviour {
	
	public string text;
	public string[] strArr;
	public string newText;
	public float timer;
	public int counter;
	public bool write;
	
	void Start () {
		text = "Build a sequence using available Modules\nto move the Binary Cell from Generator to Collector.                                                         \n\nTap to continue.";
		Write ();
		GetComponent<TextMesh>().text = newText;
		GetComponent<TextMesh>().GetComponent<Renderer>().sortingLayerID = 1;
		GetComponent<TextMesh>().GetComponent<Renderer>().sortingOrder = 1;
	}

	void Update () {
		if (write == true) {
			if (counter != strArr.Length)
			timer += Time.deltaTime;

			
			// Only one character is added per frame, so at normal frame rates the 0.005 s
			// threshold is passed every frame and the reveal speed follows the frame rate.
			if (timer > 0.005f && counter != strArr.Length) {
				timer = 0;
				newText += strArr[counter];
				GetComponent<TextMesh>().text = newText;
				counter++;
			}
			if (counter == strArr.Length) {
				GameObject.Find("MainObjective").GetComponent<Collider2D>().GetComponent<Collider2D>().enabled=true;
				GameObject.Find("Main Camera").GetComponent<ClickOptions>().enabled=true;
			}
		}
	}

	public void Write () {
		strArr = new string[text.Length];
		for (int i=0; i<text.Length; i++)
			strArr[i] = Convert.ToString(text[i]);

	
		write = true;
	}
	
	void OnDisable () {
		GameObject.FindWithTag("Tutor").GetComponent<Tutorial1>().enabled=true;
		newText = "";
		GetComponent<TextMesh>().text = "";
		counter=0;
	}
}
