/*
 * Shows the hint point balance stored in PlayerPrefs on the TextMesh, at Start and whenever
 * SetHintPoints is called to refresh it.
 */
using UnityEngine;

[System.Serializable]
public class HintPointsCounter : MonoBehaviour {

	public int hintPoints;
	
	public virtual void  Start (){
		hintPoints = PlayerPrefs.GetInt("HintPoints");
		GetComponent<TextMesh>().text  = "Hint Points: " + hintPoints;
	}
	
	public virtual void  SetHintPoints (){
		hintPoints = PlayerPrefs.GetInt("HintPoints");
		GetComponent<TextMesh>().text  = "Hint Points: " + hintPoints;
	}
}
