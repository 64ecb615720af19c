/*
 * Keeps one persistent object that owns two AudioSources: a looping one for background music and
 * one for sound effects. PlayBGM and StopBGM do not change the volume themselves. They call
 * FadeBGM, which records a target volume, the fade time left and whether to stop at the end.
 * Update then advances that fade by each frame's elapsed milliseconds, and the music stops once a
 * stop-flagged fade runs out.
 */
using UnityEngine;

// BGM と SE の再生 (シーンをまたいで残る)
public class AudioManager : SingletonMonoBehaviour<AudioManager>
{
    public bool m_bBGMEnabled = true;   // false の間は BGM を鳴らさない

    AudioSource m_bgm;
    AudioSource m_se;
    float m_fBGMVolume;     // フェード先の音量
    float m_fFadeMs;        // フェードの残り時間 (ms)
    bool m_bFadeStop;       // フェードが終わったら止める

    void Awake()
    {
        // A second copy destroys itself, so only the object that Instance found keeps the audio
        // sources and survives scene loads.
        if (this != Instance)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        m_bgm = gameObject.AddComponent<AudioSource>();
        m_bgm.loop = true;
        m_se = gameObject.AddComponent<AudioSource>();
    }

    void Update()
    {
        if (m_fFadeMs > 0f)
            Fade(Time.deltaTime * 1000f);
    }

    public void PlayBGM(string name, int fadeMs)
    {
        PlayBGM(name, fadeMs, 1.0f);
    }

    // name の BGM を fadeMs かけて volume まで上げる (鳴っている曲なら音量だけ合わせる)
    public void PlayBGM(string name, int fadeMs, float volume)
    {
        if (!m_bBGMEnabled)
            return;
        if (!m_bgm.isPlaying || m_bgm.clip.name != name)
        {
            m_bgm.clip = Resources.Load<AudioClip>(name);
            m_bgm.volume = 0f;
            m_bgm.Play();
        }
        FadeBGM(volume, fadeMs, false);
    }

    // fadeMs かけて音量を下げて止める
    public void StopBGM(int fadeMs)
    {
        FadeBGM(0f, fadeMs, true);
    }

    public void PlaySE(string name, float volume)
    {
        m_se.clip = Resources.Load<AudioClip>(name);
        m_se.volume = volume;
        m_se.Play();
    }

    void FadeBGM(float volume, int fadeMs, bool bStop)
    {
        m_fBGMVolume = volume;
        m_fFadeMs = fadeMs;
        m_bFadeStop = bStop;
        Fade(0f);
    }

    // フェードを ms 進める
    void Fade(float ms)
    {
        // Each step closes the fraction ms / m_fFadeMs of the gap to the target. With volume 0,
        // target 1, 1000 ms left and a 16 ms frame, the volume becomes 0.016. The last step, and a
        // fadeMs of 0 passed through FadeBGM, land exactly on the target; a stop-flagged fade of 0
        // therefore stops at once.
        m_bgm.volume += (m_fBGMVolume - m_bgm.volume) * (m_fFadeMs > ms ? ms / m_fFadeMs : 1f);
        m_fFadeMs -= ms;
        if (m_fFadeMs <= 0f && m_bFadeStop)
            m_bgm.Stop();
    }
}
