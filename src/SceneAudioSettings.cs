/*
 * Holds per-scene music data that AudioManager looks up after each scene load.
 */
using UnityEngine;

public class SceneAudioSettings : MonoBehaviour
{
    public AudioClip sceneMusic;
    public bool loopMusic = true;
    public float volume = 1f;
}
