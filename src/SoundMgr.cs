using UnityEngine;

/// <summary>
/// Plays the music and the sounds, kept across scenes. Nothing plays while sound is off
/// (PlayerPrefs "setSound" is 2, as MenuMgr stores it).
/// </summary>
public class SoundMgr : SystemMonoBehaviour<SoundMgr>
{
    AudioSource bgmSource;
    AudioSource seSource;

    void Awake()
    {
        bgmSource = gameObject.AddComponent<AudioSource>();
        seSource = gameObject.AddComponent<AudioSource>();
    }

    static bool IsSoundOff()
    {
        return PlayerPrefs.GetInt("setSound") == 2;
    }

    public void PlayBGM(bool loop, SoundID id)
    {
        if (IsSoundOff())
        {
            bgmSource.Stop();
            return;
        }
        bgmSource.clip = Resources.Load<AudioClip>("Sounds/" + id);
        bgmSource.loop = loop;
        bgmSource.Play();
    }

    public void PlaySE(SoundID id)
    {
        if (IsSoundOff()) return;
        seSource.PlayOneShot(Resources.Load<AudioClip>("Sounds/" + id));
    }
}
