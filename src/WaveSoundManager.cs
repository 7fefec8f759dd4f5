/*
 * Plays the wind clips in order, one every five seconds, looping forever, and plays myClip once
 * whenever Play is called. The AudioSource is fetched in Awake so it is ready before Start's loop
 * runs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WaveSoundManager : MonoBehaviour
{
	public AudioClip myClip;
    private AudioSource source;
    public AudioClip[] windClips;
    private int windIndex = 0;
    public void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    public IEnumerator Start()
    {
        while (true)
        {
            source.PlayOneShot(windClips[windIndex]);
            windIndex = (windIndex + 1) % windClips.Length;
            yield return new WaitForSeconds(5);
        }
    }

    public void Play()
    {
        source.PlayOneShot(myClip);
    }
}
