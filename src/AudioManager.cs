/*
 * Gives each configured Sound its own AudioSource, copying clip, volume, pitch and loop and
 * routing it through one shared mixer group, then plays sounds by name.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;
    public static AudioManager instance;
    public AudioMixerGroup mixerGroup;
    
    void Awake()
    {
        // A second manager destroys its own GameObject and returns before creating sources, so
        // only the first one sets up audio and holds the static instance.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.outputAudioMixerGroup = mixerGroup;
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }

    public void Play(string name)
    {
        // Linear search by name where the first match wins; an unknown name only logs a warning.
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if(s == null)
        {
            Debug.LogWarning("Sound: " + name + "not found!");
            return;
        }
        // The source exists only after Awake has run.
        s.source.Play();
    }
}
