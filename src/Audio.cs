/*
 * Plays the game's sound effects from four AudioSource components on the same GameObject and
 * manages the saved sound volume. Most short effects go through curAudio, which alternates between
 * audio1 and audio2 after each play. Level completion has audio3 to itself, and transition and
 * node-collect sounds share audio4. VolumeUp and VolumeDown move the "SoundVolume" PlayerPrefs
 * value in tenths, apply it to every source and ask the sound menus to refresh.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Audio : MonoBehaviour
{
    /// <summary>
    /// Counter that ModSoundPlay advances through 0..6 and wraps; the clip played there is chosen
    /// by the argument r, not by this value.
    /// </summary>
    public int rnd;

    public Transform SoundMenu;
    public Transform SoundMenuGame;

    public AudioClip AlerSound;
    public AudioClip TutorSound;
    public AudioClip HintPointAlert;
    public AudioClip levelComplete;
    public AudioClip RP_button;
    public AudioClip Rotate_button;
    public AudioClip ArrowClick;
    public AudioClip DeleteMod;
    public AudioClip Confirm;
    public AudioClip Play;
    public AudioClip ResetSim;
    public AudioClip PauseSim;
    public AudioClip DragMod;
    public AudioClip DropMod;
    public AudioClip Select;
    public AudioClip BrowseMenu;
    public AudioClip MainMenu;
    public AudioClip NodeClose;
    public AudioClip CloseWindow;
    public AudioClip Transition;
    public AudioClip NodeSelect;
    public AudioClip LevelComplete;
    public AudioClip Search;
    public AudioClip Hint;
    public AudioClip ModSound1;
    public AudioClip ModSound2;
    public AudioClip ModSound3;
    public AudioClip ModSound4;
    public AudioClip ModSound5;
    public AudioClip ModSound6;
    public AudioClip ModSound7;
    public AudioClip NodeGenerate;
    public AudioClip NodeCollect;
    public AudioClip ErrorHP;

    /// <summary>
    /// Filled in Awake from the first four AudioSource components, in component order.
    /// </summary>
    public AudioSource audio1;
    public AudioSource audio2;
    public AudioSource audio3;
    public AudioSource audio4;

    /// <summary>
    /// Scratch reference reused by the volume loops; afterwards it holds the last AudioSource
    /// visited.
    /// </summary>
    public AudioSource aud;

    /// <summary>
    /// Source that the next alternating effect plays on; aSwitch flips it between audio1 and
    /// audio2.
    /// </summary>
    public AudioSource curAudio;

    /// <summary>
    /// 0 while curAudio is audio1, 1 while it is audio2.
    /// </summary>
    public int aSwitcher;

    public Audio()
    {
    }

    /// <summary>
    /// Needs at least four AudioSource components on this GameObject, or indexing c throws.
    /// PlayerPrefs.GetFloat returns 0 for a missing key, so before any volume has been saved every
    /// source starts muted.
    /// </summary>
    public virtual void Awake()
    {
        Component[] c = this.GetComponents(typeof (AudioSource));
        this.audio1 = (AudioSource) c[0];
        this.audio2 = (AudioSource) c[1];
        this.audio3 = (AudioSource) c[2];
        this.audio4 = (AudioSource) c[3];
        this.curAudio = this.audio1;
        foreach (AudioSource ua in c)
        {
            this.aud = ua;
            this.aud.volume = PlayerPrefs.GetFloat("SoundVolume");
        }
    }

    /// <summary>
    /// Reapplies the saved volume to every AudioSource on the object, including any beyond the
    /// first four.
    /// </summary>
    public virtual void Start()
    {
        Component[] c = this.GetComponents(typeof (AudioSource));
        foreach (AudioSource ua in c)
        {
            this.aud = ua;
            this.aud.volume = PlayerPrefs.GetFloat("SoundVolume");
        }
    }

    /// <summary>
    /// Calling Play on a source stops whatever it was playing. Alternating two sources lets an
    /// effect keep sounding while the next one starts, so two quick effects overlap instead of
    /// cutting each other off.
    /// </summary>
    public virtual void aSwitch()
    {
        if (this.aSwitcher == 0)
        {
            this.aSwitcher = 1;
            this.curAudio = this.audio2;
        }
        else 
        {
            this.aSwitcher = 0;
            this.curAudio = this.audio1;
        }
    }

    /// <summary>
    /// Each alternating effect follows the same order: set the clip, play it on curAudio, then
    /// switch. That way the next call lands on the other source.
    /// </summary>
    public virtual void AlertPlay()
    {
        this.curAudio.clip = this.AlerSound;
        this.curAudio.Play();
        this.aSwitch();
    }

    public virtual void TutorPlay()
    {
        this.curAudio.clip = this.TutorSound;
        this.curAudio.Play();
        this.aSwitch();
    }

    public virtual void RPPlay()
    {
        this.curAudio.clip = this.RP_button;
        this.curAudio.Play();
        this.aSwitch();
    }

    public virtual void RotatePlay()
    {
        this.curAudio.clip = this.Rotate_button;
        this.curAudio.Play();
        this.aSwitch();
    }

    public virtual void DragPlay()
    {
        this.curAudio.clip = this.DragMod;
        this.curAudio.Play();
        this.aSwitch();
    }

    public virtual void DropPlay()
    {
        this.curAudio.clip = this.DropMod;
        this.curAudio.Play();
        this.aSwitch();
    }

    public virtual void SelectPlay()
    {
        this.curAudio.clip = this.Select;
        this.curAudio.Play();
        this.aSwitch();
    }

    public virtual void ArrowClickPlay()
    {
        this.curAudio.clip = this.ArrowClick;
        this.curAudio.Play();
        this.aSwitch();
    }

    public virtual void DeleteModPlay()
    {
        this.curAudio.clip = this.DeleteMod;
        this.curAudio.Play();
        this.aSwitch();
    }

    public virtual void BrowseMenuPlay()
    {
        this.curAudio.clip = this.BrowseMenu;
        this.curAudio.Play();
        this.aSwitch();
    }

    public virtual void MainMenuPlay()
    {
        this.curAudio.clip = this.MainMenu;
        this.curAudio.Play();
        this.aSwitch();
    }

    public virtual void ConfirmPlay()
    {
        this.curAudio.clip = this.Confirm;
        this.curAudio.Play();
        this.aSwitch();
    }

    public virtual void PlayPlay()
    {
        this.curAudio.clip = this.Play;
        this.curAudio.Play();
        this.aSwitch();
    }

    public virtual void ResetSimPlay()
    {
        this.curAudio.clip = this.ResetSim;
        this.curAudio.Play();
        this.aSwitch();
    }

    public virtual void PausePlay()
    {
        this.curAudio.clip = this.PauseSim;
        this.curAudio.Play();
        this.aSwitch();
    }

    public virtual void NodeClosePlay()
    {
        this.curAudio.clip = this.NodeClose;
        this.curAudio.Play();
        this.aSwitch();
    }

    public virtual void CloseWindowPlay()
    {
        this.curAudio.clip = this.CloseWindow;
        this.curAudio.Play();
        this.aSwitch();
    }

    /// <summary>
    /// Uses audio4 directly and does not switch, so a new transition cuts off any transition or
    /// node-collect sound still playing there.
    /// </summary>
    public virtual void TransitionPlay()
    {
        this.audio4.clip = this.Transition;
        this.audio4.Play();
    }

    public virtual void NodeSelectPlay()
    {
        this.curAudio.clip = this.NodeSelect;
        this.curAudio.Play();
        this.aSwitch();
    }

    public virtual void NodeGeneratePlay()
    {
        this.curAudio.clip = this.NodeGenerate;
        this.curAudio.Play();
        this.aSwitch();
    }

    /// <summary>
    /// Shares audio4 with TransitionPlay, so either sound stops the other.
    /// </summary>
    public virtual void NodeCollectPlay()
    {
        this.audio4.clip = this.NodeCollect;
        this.audio4.Play();
    }

    /// <summary>
    /// audio3 plays only this clip, so level completion is never cut off by the alternating
    /// effects.
    /// </summary>
    public virtual void LevelCompletePlay()
    {
        this.audio3.clip = this.LevelComplete;
        this.audio3.Play();
    }

    public virtual void SearchPlay()
    {
        this.curAudio.clip = this.Search;
        this.curAudio.Play();
        this.aSwitch();
    }

    public virtual void HintPlay()
    {
        this.curAudio.clip = this.Hint;
        this.curAudio.Play();
        this.aSwitch();
    }

    public virtual void ErrorHPPlay()
    {
        this.curAudio.clip = this.ErrorHP;
        this.curAudio.Play();
        this.aSwitch();
    }

    /// <summary>
    /// r from 1 to 7 selects ModSound1..ModSound7; for example, r = 3 plays ModSound3 on curAudio
    /// and then switches. Any other value plays nothing but still advances rnd.
    /// </summary>
    public virtual void ModSoundPlay(int r)
    {
        if (r == 1)
        {
            this.curAudio.clip = this.ModSound1;
            this.curAudio.Play();
            this.aSwitch();
        }

        if (r == 2)
        {
            this.curAudio.clip = this.ModSound2;
            this.curAudio.Play();
            this.aSwitch();
        }

        if (r == 3)
        {
            this.curAudio.clip = this.ModSound3;
            this.curAudio.Play();
            this.aSwitch();
        }

        if (r == 4)
        {
            this.curAudio.clip = this.ModSound4;
            this.curAudio.Play();
            this.aSwitch();
        }

        if (r == 5)
        {
            this.curAudio.clip = this.ModSound5;
            this.curAudio.Play();
            this.aSwitch();
        }

        if (r == 6)
        {
            this.curAudio.clip = this.ModSound6;
            this.curAudio.Play();
            this.aSwitch();
        }

        if (r == 7)
        {
            this.curAudio.clip = this.ModSound7;
            this.curAudio.Play();
            this.aSwitch();
        }

        // rnd goes 0, 1, ... 6, and the increment to 7 resets it to 0.
        this.rnd++;
        if (this.rnd == 7) 
            this.rnd = 0;
    }

    /// <summary>
    /// Volume is stored as 0..1 and handled here as tenths, for example 0.5 becomes 5, then 6, and
    /// is saved as 0.6. At 10 or above nothing changes, so full volume is the ceiling. Only
    /// AudioSources on this GameObject are updated.
    /// </summary>
    public virtual void VolumeUp()
    {
        Component[] c = this.GetComponents(typeof (AudioSource));
        float volumeNum = PlayerPrefs.GetFloat("SoundVolume") * 10;
        if (!(volumeNum >= 10))
        {
            volumeNum += 1;
            foreach (AudioSource ua in c)
            {
                this.aud = ua;
                this.aud.volume = volumeNum / 10;
            }

            PlayerPrefs.SetFloat("SoundVolume", volumeNum / 10);
            PlayerPrefs.Save();
            // GameObject.Find only checks that an active object with that name exists; the message
            // goes to the inspector-assigned Transform. SendMessage logs an error if no component
            // there has a SetVolume method.
            if (GameObject.Find("SoundMenu"))
                this.SoundMenu.SendMessage("SetVolume");
            if (GameObject.Find("SoundMenuGame"))
                this.SoundMenuGame.SendMessage("SetVolume");
        }
    }

    /// <summary>
    /// Mirror of VolumeUp: at 0 or below nothing changes; otherwise one tenth is removed, applied
    /// to every source, saved, and the open menus are notified.
    /// </summary>
    public virtual void VolumeDown()
    {
        Component[] c = this.GetComponents(typeof (AudioSource));
        float volumeNum = PlayerPrefs.GetFloat("SoundVolume") * 10;
        if (!(volumeNum <= 0))
        {
            volumeNum -= 1;
            Debug.Log(volumeNum);
            foreach (AudioSource ua in c)
            {
                this.aud = ua;
                this.aud.volume = volumeNum / 10;
            }

            PlayerPrefs.SetFloat("SoundVolume", volumeNum / 10);
            PlayerPrefs.Save();
            if (GameObject.Find("SoundMenu"))
                this.SoundMenu.SendMessage("SetVolume");
            if (GameObject.Find("SoundMenuGame"))
                this.SoundMenuGame.SendMessage("SetVolume");
        }
    }

    public virtual void Main()
    {
    }
}
