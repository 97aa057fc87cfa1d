/*
 * Types "Collisions are not allowed!" onto this object's TextMesh one character at a time, and
 * clears it on disable so the text types out again when the object is re-enabled.
 */
using UnityEngine;

[System.Serializable]
public class CollisionAlertText : MonoBehaviour
{
    public string text;
    public string[] strArr; //symbols
    public string newText;
    public float timer;
    public int counter = 0;
    public bool write;

    public void Start()
    {
        text = "Collisions are not allowed!"; //text

        Write(); //set Text Array

        this.gameObject.GetComponent<TextMesh>().text = newText; //set new text
        //Sorting Layer	
        this.gameObject.GetComponent<TextMesh>().GetComponent<Renderer>().sortingLayerID = 1;
        this.gameObject.GetComponent<TextMesh>().GetComponent<Renderer>().sortingOrder = 2;
    }

    public void Update()
    {
        if (write)
        {
            if (counter != strArr.Length)
                timer += Time.deltaTime;

            // A character is added only once more than 0.01 s has built up; at 60 fps each frame
            // adds about 0.0167 s, so the 27 characters appear one per frame over 27 frames.
            if (!(timer <= 0.01f) && counter != strArr.Length)
            {
                timer = 0;
                newText = newText + strArr[counter];
                this.gameObject.GetComponent<TextMesh>().text = newText;
                counter++;
            }
        }
    }

    //Array of single symbols
    public void Write()
    {
        strArr = new string[text.Length];
        for (int x = 0; x < text.Length; x++)
        {
            strArr[x] = System.Convert.ToString(text[x]);
        }
        write = true;
    }

    //reset
    public void OnDisable()
    {
        // counter goes back to 0 while write stays true, so after re-enabling, Update restarts the
        // reveal from the first character.
        newText = string.Empty;
        this.gameObject.GetComponent<TextMesh>().text = string.Empty;
        counter = 0;
    }
}
