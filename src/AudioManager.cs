/*
 * Plays audio through five AudioSources that Init adds to GameMain's object: music, effects,
 * speech, a cutscene clip and a cutscene environment clip. Each play method loads its clip through
 * ResourceLoadManager. Music and speech do not restart when a clip with the same name is already
 * assigned. Effects overlap by creating temporary sources, which Update destroys once they fall
 * silent. Init must run before any play call. Until then the play methods do nothing because of
 * their null checks, but the Interrupt methods read their sources without a check.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 音频管理器  这里有五个AudioSource BGM & 攻击音效 & 角色说话音效 & CG的音效 &CG的第一次持续音效、
/// </summary>
public class AudioManager : Singletone<AudioManager>
{
    /// <summary>
    /// Holds the extra effect sources made while Sound_AudioSource is busy. Update removes each one
    /// after it stops playing.
    /// </summary>
    private List<AudioSource> SoundSourceList = new List<AudioSource>();
    private AudioClip m_BgmAudioClip;
    private AudioClip m_SoundAudioClip;
    private AudioClip m_SpeakAudioClip;
    private AudioClip m_CGAudioClip;

    private AudioClip m_CGEnvironmentAudioClip;
    private AudioSource Bgm_AudioSource;
    private AudioSource Sound_AudioSource;
    private AudioSource Speak_AudioSource;

    private AudioSource CG_AudioSource;
    private AudioSource CG_AudioEASource;
    /// <summary>
    /// 音频管理器初始化
    /// </summary>
    public void Init()
    {
        // All five sources go onto the same GameObject, so they share its lifetime. SetVolume
        // comes last because it needs the sources to exist.
        Bgm_AudioSource = GameMain.Instance.gameObject.AddComponent<AudioSource>();
        Sound_AudioSource = GameMain.Instance.gameObject.AddComponent<AudioSource>();
        Speak_AudioSource = GameMain.Instance.gameObject.AddComponent<AudioSource>();
        CG_AudioSource = GameMain.Instance.gameObject.AddComponent<AudioSource>();
        CG_AudioEASource = GameMain.Instance.gameObject.AddComponent<AudioSource>();
        SetVolume();
    }
    /// <summary>
    /// 播放BGM 音效
    /// </summary>
    /// <param name="SoundName"></param>
    public void PlayBGM(string SoundName)
    {
        if (Bgm_AudioSource != null)
        {
            // The clip is loaded on every call, but it is compared by name. PlayBGM with the
            // current track's name keeps that track running without a restart. A failed load
            // leaves the current music playing.
            m_BgmAudioClip = ResourceLoadManager.Instance.ResourceLoadAudio(ResourcePath.AudioBundleName, SoundName);

            if (m_BgmAudioClip != null)
            {
                if (Bgm_AudioSource.clip == null || Bgm_AudioSource.clip.name != m_BgmAudioClip.name)
                {
                    Bgm_AudioSource.clip = m_BgmAudioClip;
                    Bgm_AudioSource.loop = true;
                    Bgm_AudioSource.Play();
                }

            }

        }
    }
    /// <summary>
    /// 播放游戏攻击关卡互动 音效
    /// </summary>
    /// <param name="SoundName"></param>
    public void PlaySound(string SoundName)
    {
        if (Sound_AudioSource != null)
        {



            // When the main effect source is busy, a new source takes the effect. It copies the
            // current volume once, so later SetVolume calls do not reach it.
            if (Sound_AudioSource.isPlaying)
            {
                AudioSource audio = GameMain.Instance.gameObject.AddComponent<AudioSource>();
                audio.clip = ResourceLoadManager.Instance.ResourceLoadAudio(ResourcePath.AudioBundleName, SoundName);
                audio.volume = Sound_AudioSource.volume;
                audio.Play();
                SoundSourceList.Add(audio);
            }
            else
            {
                // When the main source is idle, it is reused and its clip is replaced.
                m_SoundAudioClip = ResourceLoadManager.Instance.ResourceLoadAudio(ResourcePath.AudioBundleName, SoundName);
                if (m_SoundAudioClip != null)
                {
                    Sound_AudioSource.clip = m_SoundAudioClip;
                    Sound_AudioSource.Play();
                }
            }
          
        }
    }
    /// <summary>
    /// 播放角色说话音效
    /// </summary>
    /// <param name="SoundName"></param>
    public void PlaySpeak(string SoundName, bool isloop)
    {
        if (Speak_AudioSource != null)
        {
            m_SpeakAudioClip = ResourceLoadManager.Instance.ResourceLoadAudio(ResourcePath.AudioBundleName, SoundName);

            if (m_SpeakAudioClip != null)
            {
                // A same-name request neither restarts the clip nor applies the new isloop value.
                // Calling PlaySpeak(x, true) after PlaySpeak(x, false) leaves loop off.
                if (Speak_AudioSource.clip == null || Speak_AudioSource.clip.name != m_SpeakAudioClip.name)
                {
                    Speak_AudioSource.loop = isloop;
                    Speak_AudioSource.clip = m_SpeakAudioClip;
                    Speak_AudioSource.Play();
                }
            }

        }
    }
    /// <summary>
    /// 播放CG专属音频
    /// </summary>
    /// <param name="Path"></param>
    public void PlayCGSound(string Path, string name = null, bool isLoop = false)
    {

        if (CG_AudioSource != null && Path != null)
        {
            // Unlike music, a cutscene clip always restarts, even when it has the same name.
            m_CGAudioClip = ResourceLoadManager.Instance.ResourceLoadCGAudio(Path, name);
            if (m_CGAudioClip != null)
            {
                CG_AudioSource.loop = isLoop;
                CG_AudioSource.clip = m_CGAudioClip;
                CG_AudioSource.Play();

            }
            else //防止残留其他声音
            {
                CG_AudioSource.Stop();
                CG_AudioSource.clip = null;
            }
        }
    }
    /// <summary>
    /// 按照时序给CG专属音频
    /// </summary>
    /// <param name="Path"></param>
    public float PlayCGSoundForOrder(string Path, string name = null, bool isLoop = false)
    {
        // Returns the clip length in seconds, so a caller can wait for it to finish. The result is
        // 0 when Path is null or nothing loads, and 2.5 for a 2.5-second clip. For a looping clip
        // it is the length of one pass.
        float ClipTime = 0;
        if (CG_AudioSource != null && Path != null)
        {
            m_CGAudioClip = ResourceLoadManager.Instance.ResourceLoadCGAudio(Path, name);
            if (m_CGAudioClip != null)
            {
                CG_AudioSource.loop = isLoop;
                CG_AudioSource.clip = m_CGAudioClip;
                CG_AudioSource.Play();
                ClipTime = CG_AudioSource.clip.length;
            }
            else //防止残留其他声音
            {
                
                CG_AudioSource.Stop();
                CG_AudioSource.clip = null;
            }
        }

        return ClipTime;
        
    }
    public void EASound(string Path, string name = null,bool isloop = false)
    {
        if (CG_AudioEASource != null && Path != null)
        {
            // The environment clip's name is name plus "_EA", so "cg01" becomes "cg01_EA". A null
            // name gives just "_EA", because C# concatenates null as empty.
            m_CGEnvironmentAudioClip = ResourceLoadManager.Instance.ResourceLoadCGAudio(Path, name+ AudioType.EnvironmentAudio);
            if (m_CGEnvironmentAudioClip != null)
            {
                CG_AudioEASource.loop = isloop;
                CG_AudioEASource.clip = m_CGEnvironmentAudioClip;
                CG_AudioEASource.Play();

            }
            else //防止残留其他声音
            {
                CG_AudioEASource.Stop();
                CG_AudioEASource.clip = null;
            }
        }
    }
    /// <summary>
    /// 打断CG的声音
    /// </summary>
    public void InterruptCGSound()
    {
        // Acts only while the main cutscene source is playing. If only the environment source is
        // playing, it keeps playing.
        if(CG_AudioSource.isPlaying)
        {
            CG_AudioSource.Stop();
            CGShowManager.Instance.InterruptDalyLoopCGSound(); // 打断第二个AudioSource 的PlaySound 代表计时的音效
            CG_AudioSource.clip = null;

            CG_AudioEASource.Stop();
            CG_AudioEASource.clip = null;
        }
    }
    /// <summary>
    /// 打断BGM
    /// </summary>
    public void InterruptBGMSound()
    {
        // The clip is cleared, so the next PlayBGM starts even if it asks for the same track.
        if (Bgm_AudioSource.isPlaying)
        {
            Bgm_AudioSource.Stop();
            Bgm_AudioSource.clip = null;
        }
    }
    /// <summary>
    /// 打断说话音效
    /// </summary>
    public void InterruptSpeakSound()
    {
        // The speech clip stays assigned, so a later PlaySpeak with the same name passes the name
        // check and does not play again.
        if (Speak_AudioSource.isPlaying)
        {
            Speak_AudioSource.Stop();
        }
    }
    /// <summary>
    /// 设置音频大小
    /// </summary>
    public void SetVolume()
    {

        // Only the first three sources are null-checked, but Init creates all five together. Both
        // cutscene sources follow the speech volume, SpeakPoint.
        if (Bgm_AudioSource != null
            && Sound_AudioSource != null
            && Speak_AudioSource != null)
        {
            Bgm_AudioSource.volume = OptionManager.Instance.CurrentOption.BGMPoint;

            Sound_AudioSource.volume = OptionManager.Instance.CurrentOption.SoundPoint;

            Speak_AudioSource.volume = OptionManager.Instance.CurrentOption.SpeakPoint;


            CG_AudioSource.volume = OptionManager.Instance.CurrentOption.SpeakPoint;
            CG_AudioEASource.volume = OptionManager.Instance.CurrentOption.SpeakPoint;
        }

    }
    /// <summary>
    /// 更新方法 用于删除掉用的MusicSource音效
    /// </summary>
    public void Update()
    {
        // After RemoveAt(i), the loop still advances i, so the element that shifted into slot i is
        // not checked until the next call.
        if (SoundSourceList.Count > 0)
        {
            for (int i = 0; i < SoundSourceList.Count; i++)
            {
                if (!SoundSourceList[i].isPlaying)
                {
                    GameObject.Destroy(SoundSourceList[i]);
                    SoundSourceList.RemoveAt(i);
                }
            }
        }
    }


}


/// <summary>
/// Clip names passed as SoundName to the play methods. EnvironmentAudio is the suffix that EASound
/// appends.
/// </summary>
public class AudioType
{
    //button
    public static string HoverButton = "shubiaochupeng1";
    public static string DownButton = "";
    public static string UpButton = "dianji1";

    //ui
    public static string PageJump = "jiemiandakai";
    public static string PageSwitch = "jiemianqiehuan";
    public static string PageClose = "jiemianguanbi1";
    public static string ChallengeWin = "chenggong1";
    public static string ChallengeLose = "shibai";

    //chanllenge
    public static string HitBox = "zhuangqiang2";
    public static string BoxMove = "moca";
    public static string NoBoxMove = "tuibudong";
    public static string FullMap = "tianchong2(yanshi)";
    public static string DropHole = "diaoluo";
    public static string MapBreak = "yincangrukou1";
    public static string GetGold = "suipian2";
    public static string GetTarget = "mudidi";
    public static string PowerFull = "chongnengwancheng2";
    public static string AppearInlet = "yincangrukou4";
    public static string EnterSound = "yincangguankaiqi(chang)";
    public static string RefreshLevel = "shuaxin";

    //character
    public static string Fury = "lang_kuangbao";
    public static string Attack = "lang_gongji";
    public static string Enemy_Death = "lang_siwang";
    public static string AddAttack = "lang_zhuiji";
    //BGM
    public static string BGM = "BGM_";
    public static string PageBGM = "title";
    public static string SpeciBGM = "Stage13";

    //eqif
    public static string EnvironmentAudio = "_EA";
}
