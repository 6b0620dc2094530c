/*
 * Turns this object's AudioSource on or off from the global music setting. It checks again
 * whenever the object is enabled and whenever MusicONOFF raises TurnOnOf.
 */
using UnityEngine;

public class MusicInLevel : MonoBehaviour
{
    private AudioSource audioSource;
    public bool level = true;

    // Use this for initialization
    void Start()
    {
        // OnEnable doubles as the TurnOnOf handler. It is added here and removed in OnDestroy.
        MusicONOFF.TurnOnOf += OnEnable;
    }

    void OnDestroy()
    {
        MusicONOFF.TurnOnOf -= OnEnable;
    }

    void OnEnable()
    {
        audioSource = GetComponent<AudioSource>();
        // The source starts disabled and is enabled again only when music is on. A level track in
        // the main menu, or a menu track in a level, is unmuted but stays disabled.
        audioSource.enabled = false;
        if (level == true)
        {
            if (LevelsManager.IsInMainMenu == true)
            {
                audioSource.mute = false;
                return;
            }
        }
        else if (LevelsManager.IsInMainMenu == false) 
        {
            audioSource.mute = false;
            return;
        }
        if (MusicONOFF.music==true)
        {        
            audioSource.enabled = true;
            audioSource.mute = false;
        }
        else
        {
            audioSource.enabled = false;
            audioSource.mute = true;
        }
    }
}
