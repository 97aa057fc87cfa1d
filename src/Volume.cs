/*
 * Shows the saved sound and music volumes as text whenever the object is enabled or SetVolume is
 * called.
 */
using System;
using UnityEngine;

[Serializable]
public class Volume : MonoBehaviour {

	public Transform SoundVolume;
	public Transform MusicVolume;


	public virtual void Start () {
	
	}
	
		public virtual void OnEnable()
	{
		float s = PlayerPrefs.GetFloat("SoundVolume");
		float m = PlayerPrefs.GetFloat("MusicVolume");
		// Values are scaled by ten and rounded: 0.75 gives 7.5, which Mathf.Round makes 8. A
		// missing key reads as 0.
		SoundVolume.GetComponent<TextMesh>().text = "" + Mathf.Round(s * 10);
		MusicVolume.GetComponent<TextMesh>().text = "" + Mathf.Round(m * 10);
	}

	public virtual void SetVolume()
	{
		float s = PlayerPrefs.GetFloat("SoundVolume");
		float m = PlayerPrefs.GetFloat("MusicVolume");
		SoundVolume.GetComponent<TextMesh>().text = "" + Mathf.Round(s * 10);
		MusicVolume.GetComponent<TextMesh>().text = "" + Mathf.Round(m * 10);
	}

}
