/*
 * Switches between idle music on audios[0] and run music on audios[1] according to
 * LevelManager.isPlaying, honouring mute flags read from PlayerPrefs. The static Instance lets the
 * player scripts check isSFXMute before playing effects.
 */
using UnityEngine;

public class FunRunAudioManager : MonoBehaviour
{
    public AudioSource[] audios;
    public AudioClip idleMusic;
    public AudioClip runMusic;
    float music;
    float sfx;
    public bool isMusicMute;
    public bool isSFXMute;

    public static FunRunAudioManager Instance { get; set; }

    void Awake()
    {
        Instance = this;
        music = PlayerPrefs.GetFloat("music");
        sfx = PlayerPrefs.GetFloat("sfx");
    }

    void Start()
    {
        // A missing key reads as 0, so music and effects are on by default. A stored value other
        // than 0 or 1 keeps the inspector setting.
        if(music == 0)
        {
            isMusicMute = false;
        }
        else if(music == 1)
        {
            isMusicMute = true;
        }

        if (sfx == 0)
        {
            isSFXMute = false;
        }
        else if (sfx == 1)
        {
            isSFXMute = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (LevelManager.Instance.isPlaying)
        {
            audios[0].clip = idleMusic;
            audios[1].clip = runMusic;

            // This is checked every frame, and Play is called only when the source is idle, so the
            // track is not restarted each frame.
            if(!audios[1].isPlaying && !isMusicMute)
            {
                audios[1].Play();
            }

            audios[0].Stop();
        }

        if (!LevelManager.Instance.isPlaying)
        {
            audios[0].clip = idleMusic;
            audios[1].clip = null;

            if (audios[1].isPlaying && !isMusicMute)
            {
                audios[1].Stop();
            }
            
            if (!audios[0].isPlaying && !isMusicMute)
            {
                audios[0].Play();
            }
        }
    }
}
