/*
 * Switches the menu between three panels so that exactly one is visible at a time. Each method
 * turns on its own panel, turns the other two off, and sets the sprites of the node editor and
 * options buttons to match. Every panel and button reference must be assigned before a method
 * runs, and each button must carry a SpriteRenderer.
 */
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour
{
    public Transform nodeEditorButton;
    public Transform optionsButton;
    public Transform closeButton;
    public Transform nodeEditorMenu;
    public Transform soundMenu;
    public Transform closeMenu;

    public Sprite nodeEditorActive;
    public Sprite nodeEditorInactive;
    public Sprite optionsActive;
    public Sprite optionsInactive;
    public Sprite closeActive;
    public Sprite closeInactive;

    // Use this for initialization
    public virtual void Start()
    {
    }

    /// <summary>
    /// Shows only the node editor panel, gives its button the active sprite and resets the options
    /// button to its inactive sprite.
    /// </summary>
    public virtual void NodeEditor()
    {
        nodeEditorMenu.gameObject.SetActive(true);
        soundMenu.gameObject.SetActive(false);
        closeMenu.gameObject.SetActive(false);
        nodeEditorButton.GetComponent<SpriteRenderer>().sprite = nodeEditorActive;
        optionsButton.GetComponent<SpriteRenderer>().sprite = optionsInactive;
    }

    /// <summary>
    /// Shows only the options panel and marks its button active; the node editor button sprite is
    /// reset to inactive.
    /// </summary>
    public virtual void OptionsMenu()
    {
        nodeEditorMenu.gameObject.SetActive(false);
        soundMenu.gameObject.SetActive(true);
        closeMenu.gameObject.SetActive(false);
        nodeEditorButton.GetComponent<SpriteRenderer>().sprite = nodeEditorInactive;
        optionsButton.GetComponent<SpriteRenderer>().sprite = optionsActive;
    }

    /// <summary>
    /// Shows only the close panel. Neither of the other two panels is open, so both the node editor
    /// and options buttons fall back to their inactive sprites.
    /// </summary>
    public virtual void CloseMenu()
    {
        nodeEditorMenu.gameObject.SetActive(false);
        soundMenu.gameObject.SetActive(false);
        closeMenu.gameObject.SetActive(true);
        nodeEditorButton.GetComponent<SpriteRenderer>().sprite = nodeEditorInactive;
        optionsButton.GetComponent<SpriteRenderer>().sprite = optionsInactive;
    }
        }
