/*
 * Keeps one persistent audio object that starts the main theme once and plays the boing effect on
 * request through Instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{
    public AudioClip soundClipBoing;
    public AudioSource audioMusic;
    public AudioClip clipMusicMainTheme;
    public AudioClip clipMusicMainTheme2;

    // Singleton pattern to get the instance
    private static SoundManager instance;
    public static SoundManager Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Only the first instance is kept, so returning to a scene that also contains a SoundManager
    /// does not add a second music source.
    /// </summary>
    private void Awake()
    {
        // If there's already an instance, destroy this one to avoid duplicates
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject); // Keeps the object persistent between scenes
        }
        else
        {
            Destroy(gameObject); // Destroy if another SoundManager already exists
        }
    }

    private void Start()
    {
        audioMusic.clip = clipMusicMainTheme;
        audioMusic.Play();
    }

    public void PlaySoundBoing()
    {
        // Each call builds a temporary object with its own AudioSource, so overlapping boings
        // don't cut each other off. The object survives a scene change and is destroyed after 3
        // seconds, which cuts off any longer clip.
        GameObject soundObj = new GameObject("Sound");
        AudioSource audioSource = soundObj.AddComponent<AudioSource>();
        audioSource.clip = soundClipBoing;
        audioSource.volume = 0.9f; // Adjust this if needed
        audioSource.Play();

        // Keep the sound object between scenes
        DontDestroyOnLoad(soundObj);  // Make sure the object persists
        Destroy(soundObj, 3f); // Destroy the sound object after 3 seconds
    }
        
   
}
