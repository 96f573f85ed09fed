/*
 * Plays the clip named BGM, loaded from a Resources folder, on this object's AudioSource when the
 * scene starts.
 */
using UnityEngine;

public class SoundManager1 : MonoBehaviour
{
    private AudioSource audioSrc;
    private AudioClip bgmClip;
    void Start()
    {
        audioSrc = GetComponent<AudioSource>();
        bgmClip = Resources.Load<AudioClip>("BGM");
        PlayBGMClip();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void PlayBGMClip()
    {
        audioSrc.clip = bgmClip;
        audioSrc.Play();
    }
}
