using UnityEngine;

/// <summary>
/// Plays the game's sounds: 0 click, 1 path drawn, 2 level won, 3 game-over panel.
/// </summary>
public class soundManagerScript : MonoBehaviour
{
    public static soundManagerScript instance = null;
    public AudioSource audioSource;
    public AudioClip[] sounds;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    public void playSound(int index)
    {
        audioSource.PlayOneShot(sounds[index]);
    }
}
