/*
 * Types "Select Node" onto a TextMesh at one character per 0.04 s, only while the saved
 * LevelCounter is below 48. The component turns itself off when its renderer leaves view, which
 * clears the text. When the renderer comes back into view it turns itself on again, and because
 * write stays set the typing restarts from the first character.
 */
using UnityEngine;

[System.Serializable]
public class NodeEditorText : MonoBehaviour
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
        text = "Select Node";

        int LevelCounter = PlayerPrefs.GetInt("LevelCounter");
        // At 48 or more Write never runs, so write stays false and Update never types.
        if (LevelCounter < 48)
        Write();

        gameObject.GetComponent<TextMesh>().text = newText;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        if (write)
        {
            if (counter != strArr.Length)
            timer += Time.deltaTime;
            // At most one character per frame. The 11 characters of "Select Node" take at least
            // 0.44 s.
            if (timer > 0.04f && counter != strArr.Length)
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

    public virtual void OnBecameVisible()
    {
        int LevelCounter = PlayerPrefs.GetInt("LevelCounter");
        // Uses the same below-48 threshold as Start, so the text never reappears once that
        // progress is reached.
        if (LevelCounter < 48)
        gameObject.GetComponent<NodeEditorText>().enabled = true;
    }

    public virtual void OnBecameInvisible()
    {
        gameObject.GetComponent<NodeEditorText>().enabled = false;
    }
        }
