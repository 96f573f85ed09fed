/*
 * Plays a countdown clip when the scene starts, then switches to looping background music once the
 * countdown ends. The single static AudioSource lets other scripts play the game-over clip or
 * pause and resume whatever is playing, so Start must run before those static calls.
 */
using UnityEngine;

public class SoundManager2 : MonoBehaviour
{
    public static AudioSource audioSrc;
    public static AudioClip gameOverClip;
    private AudioClip goClip, bgmClip;

    void Start()
    {
        //default값 구하기 위해 audio source 접근
        audioSrc = GetComponent<AudioSource>();

        //각각 path설정해줘서
        goClip = Resources.Load<AudioClip>("321go");
        gameOverClip = Resources.Load<AudioClip>("Gameover");
        bgmClip = Resources.Load<AudioClip>("BGM");

        PlayGoClip();
    }

    void Update()
    {
        // Playing Game Music
        PlayBGMClip();
    }

    private void PlayGoClip()
    {
        audioSrc.clip = goClip;
        audioSrc.Play();
    }

    public static void PlayGameOverClip()
    {
        audioSrc.clip = gameOverClip;
        // Looping is switched off here because the background music sets it to true.
        audioSrc.loop = false;
        audioSrc.Play();
    }

    private void PlayBGMClip()
    {
        // This switch happens once: after the countdown finishes while the game is unpaused. After
        // that the clip is no longer goClip, so the check stays false.
        if (!audioSrc.isPlaying && !PauseMenu.isGamePaused && audioSrc.clip == goClip)
        {
            audioSrc.clip = bgmClip;
            audioSrc.loop = true;
            audioSrc.Play();

        }
    }

    public static void ToggleMusicPause()
    {
        if (audioSrc.isPlaying)
        {
            audioSrc.Pause();
        }
        else
        {
            audioSrc.UnPause();
        }
    }


}
