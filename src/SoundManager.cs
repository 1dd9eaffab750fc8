using UnityEngine;

/// <summary>
/// Plays the game's sounds through its AudioSource. The first instance survives scene loads; any
/// later copy destroys itself, as AdsSDKManager does.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public enum NameOfSounds { Button, MainMenu, GamePlay, LevelFail }

    // One clip per NameOfSounds, in the enum's order.
    public AudioClip[] sounds;

    private static SoundManager instance;
    private AudioSource audioSource;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            audioSource = gameObject.GetComponent<AudioSource>();
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public static void PlaySound(NameOfSounds sound)
    {
        if (instance != null)
            instance.audioSource.PlayOneShot(instance.sounds[(int)sound]);
    }
}
