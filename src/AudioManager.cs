using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{

    public AudioSource[] audios;
    public AudioClip idleMusic;
    public AudioClip runMusic;
    public static AudioManager Instance { set; get; }

    private float music;
    private float sfx;
    public bool isMusicMute;
    public bool isSFXMute;
    public Image musicButton;
    public Image sFXButton;
    public Sprite[] musicSprite;
    public Sprite[] sFXsprite;

    private void Awake()
    {
        Instance = this;
        // A saved value of 0 means on and 1 means muted; with no saved value the default 0 leaves
        // sound on.
        music = PlayerPrefs.GetFloat("music", 0);
        sfx = PlayerPrefs.GetFloat("sfx", 0);
    }

   

    // Start is called before the first frame update
    void Start()
    {
        // Values other than 0 or 1 match neither branch, leaving mute flags false and button
        // sprites unchanged.
        if (music == 0)
        {
            audios[0].Play();
            audios[1].Play();
            // Sprite index 1 is the "on" icon and index 0 the "muted" icon, for both music and
            // sfx.
            musicButton.sprite = musicSprite[1];
            isMusicMute = false;
        }
        else if(music == 1)
        {
            audios[0].Stop();
            audios[1].Stop();
            musicButton.sprite = musicSprite[0];
            isMusicMute = true;
        }
        //Setting for SFX Icons
        if (sfx == 0)
        {
            sFXButton.sprite = sFXsprite[1];
            isSFXMute = false;
        }
        else if (sfx == 1)
        {
            sFXButton.sprite = sFXsprite[0];
            isSFXMute = true;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // Source 0 carries menu music and source 1 run music; each frame only the one for the
        // current state may play.
        if (GameManager.Instance.isPlaying)
        {
            //Changing the background Music
            audios[0].clip = idleMusic;
            audios[1].clip = runMusic;

            if (!audios[1].isPlaying && !isMusicMute)
            {
                audios[1].Play();    
            }
            // The menu track is stopped every playing frame, whether or not music is muted.
            audios[0].Stop();
        }
        if (!GameManager.Instance.isPlaying)
        {
            //Changing the background Music
            audios[0].clip = idleMusic;
            // Clearing the run clip means a later Play on source 1 outside a run produces nothing.
            audios[1].clip = null;

            if (audios[1].isPlaying &&  !isMusicMute)
            {
                audios[1].Stop();
            }
            if (!audios[0].isPlaying && !isMusicMute)
            {
                audios[0].Play();
            }
        }
        
    }
    //For Background sound.
    public void MusicMuteToggle()
    {
        //Changing helpers to keep track of sound condition
        isMusicMute = !isMusicMute;

        //It the music is off...
        if (isMusicMute)
        {
            audios[0].Stop();
            audios[1].Stop();

            musicButton.sprite = musicSprite[0];
            PlayerPrefs.SetFloat("music", 1);
        }
        else
        {
            // Both sources are started here; Update stops the one that does not match the current
            // state on the next frame.
            audios[0].Play();
            audios[1].Play();

            musicButton.sprite = musicSprite[1];
            PlayerPrefs.SetFloat("music", 0);
        }
    }
    //For the game sfx.
    public void SFXMuteToggle()
    {
        //Changing helpers to keep track of sound condition
        isSFXMute = !isSFXMute;

        //It the sfx is off...
        if (isSFXMute)
        {
            sFXButton.sprite = sFXsprite[0];

            PlayerPrefs.SetFloat("sfx", 1);
            
        }
        else
        {
            
            sFXButton.sprite = sFXsprite[1];

            PlayerPrefs.SetFloat("sfx", 0);
        }
    }
}
