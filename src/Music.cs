/*
 * Applies the saved "MusicVolume" preference to each AudioSource on this object, and changes it in
 * steps of one tenth within 0 to 1. Each step is saved at once and sent as SetVolume to whichever
 * sound menus are currently active. aud ends up pointing at the last AudioSource found.
 */
using UnityEngine;

[System.Serializable]
public class Music : MonoBehaviour
{
    public AudioSource aud;

    public Transform SoundMenu;
    public Transform SoundMenuGame;

    public virtual void Awake()
    {
        // PlayerPrefs.GetFloat returns 0 for a missing key, so with no saved preference the music
        // starts silent.
        foreach (AudioSource a in GetComponents(typeof(AudioSource)))
        {
            aud = a;

            aud.volume = PlayerPrefs.GetFloat("MusicVolume");
            
        }
    }

	// Update is called once per frame
	public virtual void Update () {
		
	}

    public virtual void VolumeUp()
    {
        

        // The volume is handled in tenths. A saved 0.5 becomes 5, steps to 6, and 0.6 is saved.
        // The < 10 check keeps the result at or below 1.
        float volume = PlayerPrefs.GetFloat("MusicVolume") * 10;
        if (volume < 10)
        {
            volume += 1;

            foreach (AudioSource a in GetComponents(typeof(AudioSource)))
            {
                aud = a;
            
                aud.volume = volume / 10;
            }

            PlayerPrefs.SetFloat("MusicVolume", volume / 10);
            PlayerPrefs.Save();

            // GameObject.Find sees only active objects and acts here only as a presence check. The
            // message itself goes to the serialized reference.
            if (GameObject.Find("SoundMenu"))
            SoundMenu.SendMessage("SetVolume");
            if (GameObject.Find("SoundMenuGame"))
            SoundMenuGame.SendMessage("SetVolume");

        }

        
    }

    public virtual void VolumeDown()
    {


        // Rounded to whole steps, so float error cannot leave a value just above 0 and the step
        // stops at 0.
        float volume = Mathf.Round(PlayerPrefs.GetFloat("MusicVolume") * 10);
        // The check against 0 keeps the volume from going below silence. For example, 0.1 steps
        // down to 0, after which further calls do nothing.
        if (volume > 0)
        {
            volume -= 1;

            Debug.Log(volume);

            foreach (AudioSource a in GetComponents(typeof(AudioSource)))
            {
                aud = a;

                aud.volume = volume / 10;
            }

            PlayerPrefs.SetFloat("MusicVolume", volume / 10);
            PlayerPrefs.Save();

            if (GameObject.Find("SoundMenu"))
            SoundMenu.SendMessage("SetVolume");
            if (GameObject.Find("SoundMenuGame"))
            SoundMenuGame.SendMessage("SetVolume");

        }
    }
        }
