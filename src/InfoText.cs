/*
 * Shows one of eleven tap instructions, chosen by infoCount, and types it into the TextMesh one
 * character per step, with steps at least 0.01 s apart. OnDisable clears the text and counter, so
 * the same message retypes on re-enable.
 */
using UnityEngine;

[System.Serializable]
public class InfoText : MonoBehaviour {

    public string text;
    public string[] strArr;
	public string newText;
	public float timer;
	public int counter;
	public bool write;
	public int infoCount;
	
	public virtual void  Start (){
		string info0 = "Tap on module to read info";
		string info1 = "Tap to enter Sequence Mode";
		string info2 = "Tap to start Sequence";
		string info3 = "Tap to open Module menu";
		string info4 = "Tap to reverse the polarity of Module";
		string info5 = "Tap to close Module menu";
		string info6 = "Tap to rotate Module";
		string info7 = "Tap to complete";
		string info8 = "Tap to enter Hint Mode";
		string info9 = "Tap to spend Hint Point";
		string info10 = "Tap to change direction of Marker";
		// infoCount is one-based: 1 selects info0 and 11 selects info10, so 9 gives the Hint Mode
		// line. Any other value keeps the serialized text, which Write then types.
		if(infoCount == 1){text = info0;}
		if(infoCount == 2){text = info1;}
		if(infoCount == 3){text = info2;}
		if(infoCount == 4){text = info3;}
		if(infoCount == 5){text = info4;}
		if(infoCount == 6){text = info5;}
		if(infoCount == 7){text = info6;}
		if(infoCount == 8){text = info7;}
		if(infoCount == 9){text = info8;}
		if(infoCount == 10){text = info9;}
		if(infoCount == 11){text = info10;}
		GetComponent<TextMesh>().text = newText;
		GetComponent<TextMesh>().GetComponent<Renderer>().sortingLayerID = 1;
		GetComponent<TextMesh>().GetComponent<Renderer>().sortingOrder = 2;
		// Write must run after text is chosen, because it splits whatever text holds at the time
		// of the call.
		Write();
	}
	public virtual void  Update (){
		if(write){
			if(counter != (strArr.Length)){ timer += Time.deltaTime;}
			// The test uses > and adds at most one character per frame, so frame rate also caps
			// typing speed.
			if(timer > 0.01f && counter != (strArr.Length)){
				timer = 0f;
				newText = newText + strArr[counter];
				GetComponent<TextMesh>().text = newText;
				counter++;
			}
		}
	}

	public virtual void  Write (){
		strArr = new string[text.Length];
        for (int i = 0; i < (text.Length); i++) { strArr[i] = System.Convert.ToString(text[i]); }
		write = true;
	}		
			
	public virtual void  OnDisable (){		
		newText = string.Empty;
		GetComponent<TextMesh>().text =  string.Empty;
		counter = 0;
	}
}
