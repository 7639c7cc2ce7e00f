/*
 * Creates one AudioSource per clip on its own game object and publishes each one in a static
 * field. Other scripts then call Play on SoundManagerScript's fields without holding a reference.
 * The statics stay null until this Start runs and point at the sources of the latest instance to
 * start.
 */
using UnityEngine;

public class SoundManagerScript : MonoBehaviour
{

    public AudioClip buttonAudioClip;
    public AudioClip EggInBowlAudioClip;
    public AudioClip EggSpawnAudioClip;
    public AudioClip gameOverAudioClip;
    public AudioClip gameWinAudioClip;
    public AudioClip backgroundAudioClip;
    public AudioClip jumpAudioClip;
    public AudioClip eggFallAudio;
    public static AudioSource buttonAudioSource;
    public static AudioSource EggInBowlAudioSource;
    public static AudioSource EggSpawnAudioSource;
    public static AudioSource gameOverAudioSource;
    public static AudioSource gameWinAudioSource;
    public static AudioSource backgroundAudioSource;
    public static AudioSource jumpAudioSource;
    public static AudioSource eggFallAudioSource;


    // Adds one AudioSource for the clip to this object.

    AudioSource AddAudio(AudioClip clip, bool playOnAwake, bool loop, float volume)
    {
        AudioSource newAudio = gameObject.AddComponent<AudioSource>();
        newAudio.clip = clip;
        newAudio.playOnAwake = playOnAwake;
        newAudio.loop = loop;
        newAudio.volume = volume;
        return newAudio;
    }


    // Use this for initialization
    void Start()
    {
        buttonAudioSource = AddAudio(buttonAudioClip, false, false, 1.0f);
        EggInBowlAudioSource = AddAudio(EggInBowlAudioClip, false, false, 1.0f);
        EggSpawnAudioSource = AddAudio(EggSpawnAudioClip, false, false, 1.0f);
        gameOverAudioSource = AddAudio(gameOverAudioClip, false, false, 1.0f);
        gameWinAudioSource = AddAudio(gameWinAudioClip, false, false, 1.0f);
        // The only looping source, at volume 0.8; every other source plays once at full volume
        // when called.
        backgroundAudioSource = AddAudio(backgroundAudioClip, true, true, 0.8f);
        jumpAudioSource = AddAudio(jumpAudioClip, false, false, 1.0f);
        eggFallAudioSource = AddAudio(eggFallAudio, false,false,1.0f);
    }
}
