/*
 * Types a fixed alert onto the attached TextMesh one character at a time, with at least 0.01 s
 * between characters and at most one per frame. Start calls Write to split the text and arm the
 * reveal; OnDisable clears the shown text and rewinds the counter, so enabling the object again
 * replays the message.
 */
using System;
using UnityEngine;

[System.Serializable]
public class OrderAlertText : MonoBehaviour {
	
	public string text;
	public string[] strArr;
	public string newText;
	public float timer;
	public int counter;
	public bool write;
	
	void Start () {
		text = "Sequential number should be unique!";
		Write ();
		GetComponent<TextMesh>().text = newText;
		GetComponent<TextMesh>().GetComponent<Renderer>().sortingLayerID = 1;
		GetComponent<TextMesh>().GetComponent<Renderer>().sortingOrder = 2;
	}

	void Update () {
		if (write == true) {
			if (counter != strArr.Length)
			timer += Time.deltaTime;

			
			if (timer > 0.01f && counter != strArr.Length) {
				timer = 0;
				newText += strArr[counter];
				GetComponent<TextMesh>().text = newText;
				counter++;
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
		newText = "";
		GetComponent<TextMesh>().text = "";
		counter=0;
	}
}
