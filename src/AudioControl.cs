/*
 * Lets the player change the global audio listener volume at runtime and keeps it in PlayerPrefs
 * between sessions. Start first applies any saved volume, then copies the listener volume into
 * MasterVolume and LastMasterVolume. Each frame, Update reads the keys, changes MasterVolume and
 * sets VolumeChanged. It then clamps the value, pushes it to the listener, saves it and refreshes
 * Muted.
 */
using UnityEngine;
using System;

// Audio controller for the master volume
public class AudioControl : MonoBehaviour
{
    [Tooltip("Indicates when the Master Audio Listener volume is muted (MasterVolume <= 0).")]
    public bool Muted; // if the master volume is muted
    private bool VolumeChanged;

    [Tooltip("Controls the Master Audio Listener volume (0~1)")]
    [Range(0, 1)]
    public float MasterVolume = 1f;
    [Tooltip("Controls the adjustment increments for increasing/decreasing (-/+) the Master Audio Listener volume")]
    [Range(0, 1)]
    public float VolumeStep = 0.05f;

    public float Divisor = 10f;

    private float LastMasterVolume = 1f;


    void Start()
    {
        // Must run before the two reads below, so that they pick up the saved volume rather than
        // the default.
        LoadSetting();
        MasterVolume = AudioListener.volume; // Current Volume   
        LastMasterVolume = AudioListener.volume; // Last Volume
    }

    void Update()
    {
        // ADJUST Volume
        if (Input.GetKey(KeyCode.Equals))
        {
            // Loop on up
            MasterVolume += VolumeStep / Divisor;
            VolumeChanged = true;
        }
        if (Input.GetKey(KeyCode.Minus))
        {
            // Loop down
            MasterVolume -= VolumeStep / Divisor;
            VolumeChanged = true;
        }
        if (Input.GetKeyUp(KeyCode.F6))
        {
            // F6 toggles mute: it remembers the current level before zeroing, and restores that
            // level when already at 0.
            if (MasterVolume > 0)
            {
                LastMasterVolume = MasterVolume;
                MasterVolume = 0;
            }
            else
            {
                MasterVolume = LastMasterVolume;
            }
            VolumeChanged = true;
        }

        if (VolumeChanged)
        {
            MasterVolume = Mathf.Clamp(MasterVolume, 0, 1);

            // Saving happens only when the clamped value really differs, so holding "=" at full
            // volume writes nothing.
            if (AudioListener.volume != MasterVolume)
            {
                AudioListener.volume = MasterVolume;
                SaveSetting();
            }

            if (AudioListener.volume <= 0)
            {
                Muted = true;
            }
            else
            {
                Muted = false;
            }

            VolumeChanged = false;
        }
    }

    /// <summary>
    /// Loads the set Audio level settings 
    /// </summary>
    public static void LoadSetting()
    {
        if (PlayerPrefs.HasKey("MasterVolume"))
        {
            AudioListener.volume = PlayerPrefs.GetFloat("MasterVolume");
            Debug.Log(string.Format("MasterVolume Loaded @ {0}", AudioListener.volume));
        }
    }

    /// <summary>
    /// Save the set Audio level settings 
    /// </summary>
    public static void SaveSetting()
    {
        PlayerPrefs.SetFloat("MasterVolume", AudioListener.volume);
        Debug.Log(string.Format("MasterVolume Saved @ {0}", AudioListener.volume));
    }
}
