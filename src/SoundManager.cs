using UnityEngine;

/// <summary>
/// Plays effects and music; arrClip holds one clip per SoundType.
/// </summary>
public class SoundManager : SingletonTemplate<SoundManager>
{
    public AudioSource sfxSource;
    public AudioSource musicSource;
    public AudioClip[] arrClip;

    public void PlaySfx(SoundType type)
    {
        sfxSource.PlayOneShot(arrClip[(int)type]);
    }

    public void PlayMusic(SoundType type, bool loop)
    {
        musicSource.clip = arrClip[(int)type];
        musicSource.loop = loop;
        musicSource.Play();
    }

    public void StopMusic()
    {
        musicSource.Stop();
    }
}
