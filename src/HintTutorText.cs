/*
 * Types a tutorial message into the TextMesh, one character per step with steps at least 0.005 s
 * apart. Once the full text is shown, it enables the object's Collider2D, so the object accepts
 * collider input only then.
 */
using UnityEngine;

[System.Serializable]
public class HintTutorText : MonoBehaviour {

    public string text;
    public string[] strArr;
	public string newText;
	public float timer;
	public int counter;
	public bool write;

	public virtual void  Start (){
		// Each trailing space before the line breaks takes a typing step like any other character,
		// which adds a short pause.
		text = "Use Hint Points to determine possible position of modules.         \n\nTap to continue.";
		Write();
		GetComponent<TextMesh>().text = newText;
		GetComponent<TextMesh>().GetComponent<Renderer>().sortingLayerID = 1;
		GetComponent<TextMesh>().GetComponent<Renderer>().sortingOrder = 1;
	}
	public virtual void  Update (){
		if(write){
			if(counter != (strArr.Length)){ timer += Time.deltaTime;}
			if(timer > 0.005f && counter != (strArr.Length)){
				timer = 0f;
				newText = newText + strArr[counter];
				GetComponent<TextMesh>().text = newText;
				counter++;
			}
			if(counter == (strArr.Length)){
				gameObject.GetComponent<Collider2D>().enabled = true;
			}
		}
	}

	public virtual void  Write (){
		strArr = new string[text.Length];
        for (int i = 0; i < (text.Length); i++) { strArr[i] = System.Convert.ToString(text[i]); }
		write = true;
	}
}
