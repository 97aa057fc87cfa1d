/*
 * Types a module description onto this object's TextMesh one character at a time. Start picks one
 * of seven texts by infoCount (1 to 7; any other value keeps the inspector text). Write splits the
 * text into one-character strings and sets write, and Update then appends the next character once
 * more than 0.005 s has built up. OnDisable empties the text and rewinds counter, so re-enabling
 * the object types the same text again from the start.
 */
using UnityEngine;

public class txtPushPull : MonoBehaviour {
	public string text;
	public string[] strArr;
	public string newText;
	public float timer;
	public int counter;
	public int infoCount;
	
	public bool write;
	
	
	public txtPushPull () {
		
	}
	public void Main(){
				
	}

	// Use this for initialization
	void Start () {
		string txtPusher="This module allow to push or pull\nthe Binary Cell or other Modules.\nYou can change appropriate action\nusing \"RP\" option in module menu.";
		string txtRotator="This module rotates the Binary Cell\nor other Modules around its axis.\nYou can change direction of rotation\nusing \"RP\" option in module menu.";
		string txtMover="This module relocates the Binary Cell\nor other specified Modules\nin set direction.\nYou can change direction\nusing \"RP\" option in module menu.";
		string txtSpiner="This module turns other specified\nModules in set direction.\nYou can change direction of a turn\nusing \"RP\" option in module menu.";
		string txtRPSplitter="This module reverses polarity\nof other specified Modules.";
		string txtSwitcher="This module allow to switch\nother specified Modules On or Off.";
		string txtSwapper="This module interchanges position and\ndirection of another Module or Modules\nbetween two set markers.\nYou can set position and direction\nof markers using module menu.";

		
		
		if ((infoCount==1) ) text = txtPusher;
		if ((infoCount==2) ) text = txtRotator;
		if ((infoCount==3) ) text = txtMover;
		if ((infoCount==4) ) text = txtSpiner;
		if ((infoCount==5) ) text = txtRPSplitter;
		if ((infoCount==6) ) text = txtSwitcher;
		if ((infoCount==7) ) text = txtSwapper;
	
	
		Write();
		gameObject.GetComponent<TextMesh>().text = newText;
		gameObject.GetComponent<TextMesh>().GetComponent<Renderer>().sortingLayerID = 1;
		gameObject.GetComponent<TextMesh>().GetComponent<Renderer>().sortingOrder = 1;
		

		
	}
	
	// Update is called once per frame
	void Update () {
		if (write == true)
		{
			// timer only grows while characters remain; with a 0.005 s threshold nearly every
			// frame adds one character, so 150 characters take about 2.5 s at 60 fps.
			if (counter != strArr.Length) timer += Time.deltaTime;
			if ((timer <= 0.005f) || (counter == strArr.Length)) {} else
			{
				
				timer = 0;
				newText += strArr[counter];
				gameObject.GetComponent<TextMesh>().text = newText;
				counter ++;
				

				
				
			}
		}
	}

	public void Write(){
		// Each char becomes its own string so Update can append by index; strArr.Length always
		// equals text.Length.
		strArr = new string[text.Length];
		for (int i = 0; i < text.Length; i++) { // заполняем массив из строки
		     strArr[i]=System.Convert.ToString(text[i]); // заполняем его значениями
		 }
		  write = true;
	}
	/// <summary>
	/// Start does not run again when the object is re-enabled, so write stays true and strArr is
	/// kept; only the shown text and the position are reset.
	/// </summary>
	void OnDisable(){
		
		newText = "";
		gameObject.GetComponent<TextMesh>().text = "";
		counter = 0;
	}
	
	
	
} 
