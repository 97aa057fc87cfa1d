/*
 * Shows which of four simulation buttons (play1, play2, play3 and step) is selected by swapping
 * each button's SpriteRenderer sprite between its active and inactive form. Every method sets all
 * four sprites, so at most one button looks active after any call, and no earlier state carries
 * over. Start, StepInactive and OnDisable put all four in their inactive form.
 */
using UnityEngine;

public class simulateMenu : MonoBehaviour {
	
	public Sprite play1Active;
	public Sprite play2Active;
	public Sprite play3Active;
	public Sprite play1Inactive;
	public Sprite play2Inactive;
	public Sprite play3Inactive;
	public Sprite stepActive;
	public Sprite stepInactive;
	public Transform play1;
	public Transform play2;
	public Transform play3;
	public Transform step;
	
	public simulateMenu () {
		
	}
	public void Main(){
				
	}
	
	void Start () {
		// Each of the four transforms has to carry a SpriteRenderer, and all eight sprites must be
		// set in the inspector, because every method writes all of them.
		play1.GetComponent<SpriteRenderer>().sprite = play1Inactive;
		play2.GetComponent<SpriteRenderer>().sprite = play2Inactive;
		play3.GetComponent<SpriteRenderer>().sprite = play3Inactive;
		step.GetComponent<SpriteRenderer>().sprite = stepInactive;
	}
	
	
	public void StepActive(){
		step.GetComponent<SpriteRenderer>().sprite = stepActive;
		play1.GetComponent<SpriteRenderer>().sprite = play1Inactive;
		play2.GetComponent<SpriteRenderer>().sprite = play2Inactive;
		play3.GetComponent<SpriteRenderer>().sprite = play3Inactive;
		
	}
	public void StepInactive(){
		step.GetComponent<SpriteRenderer>().sprite = stepInactive;
		play1.GetComponent<SpriteRenderer>().sprite = play1Inactive;
		play2.GetComponent<SpriteRenderer>().sprite = play2Inactive;
		play3.GetComponent<SpriteRenderer>().sprite = play3Inactive;
		
	}
	
	/// <summary>
	/// Choosing a play button also shows step as inactive.
	/// </summary>
	public void Play1Active()
	{
		step.GetComponent<SpriteRenderer>().sprite = stepInactive;
		play1.GetComponent<SpriteRenderer>().sprite = play1Active;
		play2.GetComponent<SpriteRenderer>().sprite = play2Inactive;
		play3.GetComponent<SpriteRenderer>().sprite = play3Inactive;
	}
	
	public void Play2Active()
	{
		step.GetComponent<SpriteRenderer>().sprite = stepInactive;
		play1.GetComponent<SpriteRenderer>().sprite = play1Inactive;
		play2.GetComponent<SpriteRenderer>().sprite = play2Active;
		play3.GetComponent<SpriteRenderer>().sprite = play3Inactive;
	}

	public void Play3Active()
	{
		step.GetComponent<SpriteRenderer>().sprite = stepInactive;
		play1.GetComponent<SpriteRenderer>().sprite = play1Inactive;
		play2.GetComponent<SpriteRenderer>().sprite = play2Inactive;
		play3.GetComponent<SpriteRenderer>().sprite = play3Active;
	}
	
	
	
	/// <summary>
	/// Resetting here means the menu reopens with nothing highlighted.
	/// </summary>
	void OnDisable () 
	{
		play1.GetComponent<SpriteRenderer>().sprite = play1Inactive;
		play2.GetComponent<SpriteRenderer>().sprite = play2Inactive;
		play3.GetComponent<SpriteRenderer>().sprite = play3Inactive;
		step.GetComponent<SpriteRenderer>().sprite = stepInactive;
	}
	
} 
