/*
 * Reveals a fixed help text one character per step in the TextMesh, then enables the collider so
 * the message can be tapped away.
 */
using UnityEngine;
using System;

[System.Serializable]

public class SeqNumberTxt : MonoBehaviour
{

	public string text;
	public string[] strArr;

	public string newText;
	
	// Delay time in seconds //
	
		public float timer;
	
		public int counter;
	
		public bool write;

	
	// Use this for initialization

	public void Start()

	{
	
			text = "Each Module have sequential number.\nIf using several Modules, they are being activated\none by one in ascending order of their Numbers.\nSequential number of each Module should be unique.\nYou can change it using Module Menu.                                                         \n\nTap to continue.";
	
			Write();
	
	
			gameObject.GetComponent<TextMesh>().text = newText;
	
			gameObject.GetComponent<TextMesh>().GetComponent<Renderer>().sortingLayerID = 1;
			gameObject.GetComponent<TextMesh>().GetComponent<Renderer>().sortingOrder = 1;

	
	}


	// Update is called once per frame
	
		public void Update()

	{
	
	

			if (write)
	
			{
	
				if (counter != strArr.Length)
			
				timer += Time.deltaTime;


				// The 0.005 s threshold is shorter than a typical frame, so in practice one
				// character is appended per frame.
				if (timer > 0.005f && counter != strArr.Length)
	
				{
		
					timer = 0;
		
				newText += strArr[counter];

					gameObject.GetComponent<TextMesh>().text = newText;
	
		
			counter++;
	
				}
	
			
			// The collider is enabled once every character has been added, and this check repeats
			// on every later frame.
			if (counter == strArr.Length)

				
				gameObject.GetComponent<Collider2D>().enabled = true;

			}


	
	}
	
		public void Write()

		
		{
	
			// Each character becomes its own string; an empty text gives a zero-length array, and
			// the collider is enabled on the first Update.
			strArr = new string[text.Length];

			for(var i = 0; i < text.Length; i++)

	
			strArr[i] = Convert.ToString(text[i]);
	
			write = true;
	
		}
}
