/*
 * Plays random music clips forever; each wait comes from times at the same index, so times needs
 * at least as many entries as musics.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MusicPlayer : MonoBehaviour
{
    public AudioClip[] musics;
    public float[] times;
    private AudioSource source;
    public IEnumerator Start()
    {
        if (source == null)
        {
            source = GetComponent<AudioSource>();
        }
        while (true)
        {
            int whichMusic = Random.Range(0, musics.Length);
            source.PlayOneShot(musics[whichMusic]);
            yield return new WaitForSeconds(times[whichMusic]);
        }
	}
}
