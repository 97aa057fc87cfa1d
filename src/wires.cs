/*
 * Shows wire pieces as the saved LevelCounter passes each threshold: 13, 19, 25, 31, 35, 46 and
 * 48. UnlockWires only activates objects and never hides them, and a missing LevelCounter key
 * reads as 0, so nothing is shown.
 */
using UnityEngine;

public class wires : MonoBehaviour {
	public Transform w25;
	public Transform w13;
	public Transform w35_1;
	public Transform w35_2;
	public Transform w48_1;
	public Transform w48_2;
	public Transform w31_1;
	public Transform w31_2;
	public Transform w46_1;
	public Transform w46_2;
	public Transform w19_1;
	public Transform w19_2;

	public wires () {
		
	}
	public void Main(){
				
	}
	
	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Example: a LevelCounter of 35 shows w13, w19, w25 and the w31 and w35 pairs, but not the w46
	/// or w48 pairs.
	/// </summary>
	public void UnlockWires(){
	if(PlayerPrefs.GetInt("LevelCounter")>=13)	w13.gameObject.SetActive(true);
	if(PlayerPrefs.GetInt("LevelCounter")>=25)	w25.gameObject.SetActive(true);
	if(PlayerPrefs.GetInt("LevelCounter")>=35){	w35_1.gameObject.SetActive(true);w35_2.gameObject.SetActive(true);}
	if(PlayerPrefs.GetInt("LevelCounter")>=48){	w48_1.gameObject.SetActive(true);w48_2.gameObject.SetActive(true);}
	if(PlayerPrefs.GetInt("LevelCounter")>=31){	w31_1.gameObject.SetActive(true);w31_2.gameObject.SetActive(true);}
	if(PlayerPrefs.GetInt("LevelCounter")>=46){	w46_1.gameObject.SetActive(true);w46_2.gameObject.SetActive(true);}
	// The checks are independent, so their order does not matter.
	if(PlayerPrefs.GetInt("LevelCounter")>=19){	w19_1.gameObject.SetActive(true);w19_2.gameObject.SetActive(true);}
	}

}
