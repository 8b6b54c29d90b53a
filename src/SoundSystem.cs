using UnityEngine;

/// <summary>
/// Plays the game's one-shot sounds at the master volume.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundSystem : MonoBehaviour
{
    public static SoundSystem instance;

    public AudioClip placeSound;

    private AudioSource audioSource;

    void Awake()
    {
        instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    public void PlayOneshot(AudioClip clip, float volume)
    {
        audioSource.PlayOneShot(clip, volume * MySingleton.Instance.masterVolume);
    }
}
