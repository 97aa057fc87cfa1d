/*
 * Types a message into the attached TextMesh with at most one character every 0.01 s. Write splits
 * the text into single-character strings and arms Update. OnDisable clears the shown text and the
 * counter, so re-enabling types the message again.
 */
using UnityEngine;

[System.Serializable]
public class HintPointsAlertText : MonoBehaviour {

    public string text;
    public string[] strArr;
	public string newText;
	public float timer;
	public int counter;
	public bool write;

	public virtual void  Start (){
		// Write overwrites this at once, so the message typed is the one set there.
		text = "Hint points available!";
		Write();
		GetComponent<TextMesh>().text = newText;	
		GetComponent<TextMesh>().GetComponent<Renderer>().sortingLayerID = 1;
		GetComponent<TextMesh>().GetComponent<Renderer>().sortingOrder = 2;
	}
	public virtual void  Update (){
		if(write){
			if(counter != (strArr.Length)){ timer += Time.deltaTime;}
			if(timer > 0.01f && counter != (strArr.Length)){
				timer = 0f;
				newText = newText + strArr[counter];
				GetComponent<TextMesh>().text = newText;
				counter++;
			}
		}
	}

	public virtual void  Write (){
		text = "one Hint Point earned!";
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
