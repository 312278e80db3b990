using UnityEngine;

/// <summary>
/// Plays dialogue lines through the AudioSource on its own object, at random when DialogTrigger asks.
/// </summary>
public class RandomDialog : MonoBehaviour
{
    public static RandomDialog Instance;

    [Tooltip("Dialogue lines to choose from")]
    public AudioClip[] Dialogs;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Plays line Index, or a random line when Index is negative, and returns the index played.
    /// </summary>
    public int PlayDialog(int Index)
    {
        if (Index < 0)
        {
            Index = Random.Range(0, Dialogs.Length);
        }

        AudioSource Source = GetComponent<AudioSource>();
        Source.clip = Dialogs[Index];
        Source.Play();
        return Index;
    }
}
