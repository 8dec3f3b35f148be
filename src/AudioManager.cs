using UnityEngine;

/// <summary>
/// Scene-wide singleton holding the hold sound, the background music and the one-shot clips.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager _instance;
    //按住按钮时的音效
    public AudioSource source;
    //背景音乐
    public AudioSource bgSource;
    //结算音效
    public AudioClip clearingAudio;
    //加时落地音效
    public AudioClip plusBuffAuido;

    public static AudioManager Instance { 
        get{
            return _instance; 
        } 
        set{
            _instance = value;
        } 
    }

    void Awake()
    {
        _instance = this;
    }
    //在正在播放的声音之上播放一次音效
    public void Play(AudioClip clip)
    {
        bgSource.PlayOneShot(clip);
    }
}
