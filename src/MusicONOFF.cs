/*
 * Holds the global music setting. It loads the value from PlayerPrefs (on by default), flips it
 * when the linked button is touched, saves it, and notifies listeners through the static TurnOnOf
 * action.
 */
using UnityEngine;
using System;

public class MusicONOFF : MonoBehaviour {
    public static Action TurnOnOf;
    public static bool music = false;
    public ButtonSwitcher button;

    void Awake() {
        music = (PlayerPrefs.GetInt("music", 1) == 1) ? true : false;
    }

    /// <summary>
    /// Brings the button's look in line with music, then lets each subscriber read the setting
    /// again.
    /// </summary>
    void Init() {
        button.Change(music);
        if (TurnOnOf != null)
            TurnOnOf();
    }
	void OnEnable () {
	    button.OnTouched += OnChange;
	}

    void OnDisable() {
        button.OnTouched -= OnChange;
    }

    void Start()
    {
        Init();
    }
	
    void OnChange() {
        music = !music;
        EventTrackManager.instance.Music(music);
        Init();
        PlayerPrefs.SetInt("music", (music) ? 1 : 0);
    }
}
