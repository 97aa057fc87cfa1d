/*
 * Types a fixed message into the TextMesh, one character every 0.02 s or more. OnDisable wipes the
 * text and resets the counter. When no camera sees the object any longer, this component disables
 * itself, which triggers that reset.
 */
using UnityEngine;

[System.Serializable]
public class HintText : MonoBehaviour {

    public string text;
    public string[] strArr;
	public string newText;
	public float timer;
	public int counter;
	public bool write;
	
	public virtual void  Start (){
		text = "No hint ponints available!";
		GetComponent<TextMesh>().text = newText;
		Write();
	}
	
	public virtual void  Update (){
		if(write){
			// The timer stops once every character is shown, so a finished message does no further
			// per-frame work.
			if(counter != (strArr.Length)){ timer += Time.deltaTime;}
			if(timer > 0.02f && counter != (strArr.Length)){
				timer = 0f;
				newText = newText + strArr[counter];
				GetComponent<TextMesh>().text = newText;
				counter++;
			}
		};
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
	
	public virtual void  OnBecameInvisible (){
		gameObject.GetComponent<HintText>().enabled = false;
	}
}
