/*
 * Single persistent owner of the background-music AudioSource and of the audioSound flag that
 * other scripts check before playing effects. The first instance is kept in the static instance
 * field and survives scene loads. Music is switched with SetMainScreenMusic or SetLevelMusic, and
 * pausing and muting are tracked separately.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public static SoundManager instance = null;
	
	
	private AudioSource musicSource;
	private bool muteBackMusic;
	public AudioClip mainScreenMusic;
	public AudioClip[] levelMusics;
	private bool musicStarted;
	private int level;
    private bool isMusicPausedBool;
	public float lowPitchRange = .95f;
	public float highPitchRange = 1.05f;
    public bool audioSound=true;
    public bool unPauseBool=true;
	
	void Awake ()
	{
		
		// A later copy destroys its own GameObject, so only the first instance remains.
		if (instance == null)
			instance = this;
		else if (instance != this)
			Destroy (gameObject);    
		
		
		musicSource = GetComponent<AudioSource>();
		DontDestroyOnLoad(gameObject);
		
		
	}
	
	
	void InitSoundAndMusic()
	{
		
		if (instance.level<2)
		{
			instance.musicSource.clip = mainScreenMusic;
			instance.musicSource.Play();
            isMusicPausedBool = false;
        }
        
	}
	public void SetMainScreenMusic()
	{
		instance.musicSource.loop = true;
		instance.musicSource.clip = mainScreenMusic;
		instance.musicSource.Play();
        isMusicPausedBool = false;
    }
	public void SetLevelMusic(int lvl)
	{
		musicStarted = true;
		// Levels map in pairs onto clips, 2–3 to levelMusics[0] through 10–11 to levelMusics[4],
		// so level 7 plays levelMusics[2]. Any other value keeps the current clip and restarts it.
		if (lvl==2 || lvl==3)
			musicSource.clip = levelMusics [0];
		else if (lvl==4 ||lvl==5)
			musicSource.clip = levelMusics [1];
		else if (lvl==6 ||lvl==7)
			musicSource.clip = levelMusics [2];
		else if (lvl==8 ||lvl==9)
			musicSource.clip = levelMusics [3];
		else if (lvl==10 ||lvl==11)
			musicSource.clip = levelMusics [4];
		musicSource.loop = true;
		musicSource.Play();
        isMusicPausedBool = false;

    }
	
	public void AddLoopMusic()
	{
	}
	

	public bool ToggleGameMusic()
	{
		// muteBackMusic is the player's own setting. Mute and UnMute act only while it is off, so
		// temporary muting never overrides the player's choice.
		muteBackMusic = !muteBackMusic;
		musicSource.mute=muteBackMusic;
		return muteBackMusic;
	}
    public bool ToggleGameSound()
    {
        audioSound = !audioSound;
        return audioSound;
    }
    public void Mute()
	{
		if (!muteBackMusic)		
			musicSource.mute = true;
	}
	
	public void UnMute()
	{
		if (!muteBackMusic)
			musicSource.mute = false;	
	}


	public bool IsMusicMuted()
	{
		if (muteBackMusic) {
			musicSource.mute=true;
			return true;		
		}
		return false;
	}

    public void UnPauseBackgroundMusic()
    {
        // PowerUpController clears unPauseBool before pausing, which keeps the music paused
        // through calls to this method until the flag is set true again.
        if (unPauseBool)
        {
            musicSource.UnPause();
            isMusicPausedBool = false;
        }
    }

    public void PauseBackgroundMusic()
    {
        isMusicPausedBool = true;
        musicSource.Pause();
    }

    
    public bool IsMusicPaused()
    {

        return isMusicPausedBool;
    }

}
