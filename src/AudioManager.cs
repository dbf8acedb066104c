using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    private AudioSource audioSource;
    private bool isAudioStopped = false;  // Pour suivre l'état du son

    /// <summary>
    /// Only the first instance survives scene loads. Copies placed in later scenes destroy
    /// themselves.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            audioSource = gameObject.AddComponent<AudioSource>();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Only the kept instance subscribes: a copy has no audio source and is destroyed at the end of the frame.
    /// </summary>
    void OnEnable()
    {
        // S'abonner à l'événement de changement de scène
        if (instance == this) SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDisable()
    {
        // Se désabonner lors de la désactivation
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    /// <summary>
    /// Start covers the scene the manager was created in. Later scenes arrive through
    /// OnSceneLoaded.
    /// </summary>
    void Start()
    {
        ApplySceneAudioSettings();
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        ApplySceneAudioSettings();
    }

    /// <summary>
    /// Each scene picks its music through its own SceneAudioSettings. No settings, or no clip,
    /// stops the music.
    /// </summary>
    void ApplySceneAudioSettings()
    {
        SceneAudioSettings audioSettings = FindFirstObjectByType<SceneAudioSettings>();
        if (audioSettings != null && audioSettings.sceneMusic != null)
        {
            audioSource.clip = audioSettings.sceneMusic;
            audioSource.loop = audioSettings.loopMusic;
            audioSource.volume = audioSettings.volume;
            PlayMusic();
        }
        else
        {
            StopMusic();
        }
    }

    void PlayMusic()
    {
        if (!audioSource.isPlaying || isAudioStopped)
        {
            audioSource.Play();
            isAudioStopped = false;
        }
    }

    void StopMusic()
    {
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
            isAudioStopped = true;
        }
    }
}
