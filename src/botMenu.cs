/*
 * Highlights the current bottom-menu mode: each of the three mode methods gives exactly one of the
 * build, simulate and options buttons its active sprite and the other two their inactive ones.
 */
using System;
using UnityEngine;

[Serializable]
public class botMenu : MonoBehaviour {

	public Transform buildButton;
	public Transform SimulateButton;
	public Transform OptionsButton;

	public Sprite BuildActive;
	public Sprite BuildInactive;
	public Sprite SimulateActive;
	public Sprite SimulateInactive;
	public Sprite OptionsActive;
	public Sprite OptionsInactive;

	public virtual void Start () {
	
	}

	/// <summary>
	/// The six sprites come from the Inspector; an unassigned one leaves that button with no
	/// sprite.
	/// </summary>
	public virtual void BuildMode()
	{
		buildButton.GetComponent<SpriteRenderer>().sprite = BuildActive;
		SimulateButton.GetComponent<SpriteRenderer>().sprite = SimulateInactive;
		OptionsButton.GetComponent<SpriteRenderer>().sprite = OptionsInactive;
	}

	public virtual void SimulateMode()
	{
		buildButton.GetComponent<SpriteRenderer>().sprite = BuildInactive;
		SimulateButton.GetComponent<SpriteRenderer>().sprite = SimulateActive;
		OptionsButton.GetComponent<SpriteRenderer>().sprite = OptionsInactive;
	}

	public virtual void Options()
	{
		buildButton.GetComponent<SpriteRenderer>().sprite = BuildInactive;
		SimulateButton.GetComponent<SpriteRenderer>().sprite = SimulateInactive;
		OptionsButton.GetComponent<SpriteRenderer>().sprite = OptionsActive;
	}
	


}
