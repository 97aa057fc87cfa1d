/*
 * Types a fixed alert message onto a TextMesh one character at a time. Start splits the message
 * through Write, and Update then appends the next character each time the accumulated time passes
 * 0.01 s. OnDisable clears the shown text and the position but leaves write set, so re-enabling
 * the object types the message again from its first character.
 */
using UnityEngine;

[System.Serializable]
public class ModuleAlertText : MonoBehaviour
{
    public string text;
    public string[] strArr;
    public string newText;
    public float timer;
    public int counter;
    public bool write;

    // Use this for initialization
    public virtual void Start()
    {
        text = "Inappropriate use of the Module!";
        Write();
        gameObject.GetComponent<TextMesh>().text = newText;
        gameObject.GetComponent<TextMesh>().GetComponent<Renderer>().sortingLayerID = 1;
        gameObject.GetComponent<TextMesh>().GetComponent<Renderer>().sortingOrder = 2;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        if (write)
        {
            // Time accumulates only while characters remain. Once counter equals the array length
            // the effect stops and the full text stays on screen.
            if (counter != ((System.Array)strArr).Length) timer += Time.deltaTime;
            // At most one character is added per frame. The 32-character message therefore takes
            // about 32 frames, which is roughly 0.53 s at 60 fps, not 0.32 s.
            if (timer > 0.01f && counter != ((System.Array)strArr).Length)
            {
                timer = 0;
                newText += strArr[counter];
                gameObject.GetComponent<TextMesh>().text = newText;
                ++counter;
            }
        }
    }

    public virtual void Write()
    {
        // Each character becomes its own one-letter string, so "Ab" gives {"A", "b"}.
        strArr = new string[text.Length];
        for (int i = 0; i < text.Length; ++i)
		strArr[i] = System.Convert.ToString(text[i]);
        write = true;
    }

    public virtual void OnDisable()
    {
        newText = string.Empty;
        gameObject.GetComponent<TextMesh>().text = string.Empty;
        counter = 0;
    }
        }
