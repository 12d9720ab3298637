/*
 * Holds one scene's music and sound effect sources behind a static instance. The first instance to
 * wake keeps that slot, and later ones leave it unchanged.
 */
using UnityEngine;

public class AudioSceneController : MonoBehaviour
{
    public static AudioSceneController instance;

    public AudioSource bgmSource;
    public AudioSource sfxSource;
    public AudioClip bgm;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void playBgmAudioScene()
    {
        // Music that is already playing is left alone, so repeated calls don't restart it.
        if (!bgmSource.isPlaying)
        {
            bgmSource.clip = bgm;
            bgmSource.Play();
        }
    }

    public void stopAudioScene()
    {
        bgmSource.Stop();
    }

    public void playSfxAudioScene(AudioClip clip)
    {
        sfxSource.PlayOneShot(clip);
    }
}
