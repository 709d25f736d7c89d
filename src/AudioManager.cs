/*
 * Play starts the source whose clip has the given name; instance is set in Awake, and an unknown
 * name makes First throw.
 */
using System.Linq;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public AudioSource[] Sounds;

    void Awake()
    {
        instance = this;
    }

    public void Play(string audioName)
    {
        Sounds.First(s => s.clip.name == audioName).Play();
    }
}
