/*
 * Plays the game's audio through two sources. The required AudioSource on this object plays
 * background music through clip and Play, and short effects through PlayOneShot. A separate
 * inGameLoopAudioSource plays one action sound at a time. Each method that plays a clip does
 * nothing audible when that clip is unassigned. Muting changes isSound and the main source only.
 */
using UnityEngine;

/// <summary>
/// RequireComponent makes Unity add an AudioSource, so the many GetComponent&lt;AudioSource&gt;()
/// calls always find one on this object.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundManager : Singleton<SoundManager>
{
    /// <summary>
    /// Read only in Start to set the starting mute state; PlayMuteSound and PlayUnMuteSound later
    /// change the flag and the source together.
    /// </summary>
    public bool isSound = true;

    /// <summary>
    /// A separate source for action sounds such as mixing or pouring, so StopInGameLoop silences
    /// them without cutting the music or one-shot effects.
    /// </summary>
    public AudioSource inGameLoopAudioSource;

    /// <summary>
    /// Chooses the track Start plays: the menu track when true, the game track when false.
    /// </summary>
    public bool isMultipleSounds;

    //SFX Clips
    public AudioClip buttonClickSound;
    public AudioClip buttonClickSound2;
    public AudioClip levelFailedSound;
    public AudioClip levelSuccessSound;
    public AudioClip popUpSound;
    public AudioClip iapSuccessSound;
    public AudioClip dailyBonusSound;
    public AudioClip toastSound;
    public AudioClip drinkingSound;
    public AudioClip bakingSound;
    public AudioClip fryingSound;
    public AudioClip deco1Sound;
    public AudioClip deco2Sound;
    public AudioClip deco3Sound;
    public AudioClip mixing1Sound;
    public AudioClip pouring1Sound;
    public AudioClip cameraSound;
    public AudioClip stoveSound;
    public AudioClip peelingSound;
    public AudioClip eggCrackSound;
    public AudioClip friesCuttingSound;
    public AudioClip boilingSound;
    public AudioClip ketchupSound;
    public AudioClip drinkPouring;
    public AudioClip nachoPacketSound;
    public AudioClip creamApplySound;

    //BGSound Clips
    public AudioClip menuBGSound;
    public AudioClip gameBGSound;
    public AudioClip endGameBGSound;

    void Awake()
    {
        // Keeps this object, its sources and its clips alive across scene changes.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // Mute is set before any track starts, so a muted start never plays audible music.
        if (!isSound)
        {
            GetComponent<AudioSource>().mute = true;
        }
        else
        {
            GetComponent<AudioSource>().mute = false;
        }

        if (isMultipleSounds)
        {
            PlayMenuBackgroundSound();
        }
        else
        {
            PlayBackgroundSound();
        }

        // If the chosen track was unassigned nothing was started, so whatever clip the source
        // already holds is played instead.
        if (!GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Play();    
        }        
    }

    public void PlayCreamApplySound()
    {
        // Stopping first means only one action sound plays at a time. The stop happens even when
        // the clip is unassigned, so the call then only silences the loop. The other loop methods
        // below follow the same steps.
        StopInGameLoop();

        if (creamApplySound)
        {
            inGameLoopAudioSource.clip = creamApplySound;
            inGameLoopAudioSource.Play();
        }
    }

    public void PlayPeelingSound()
    {
        StopInGameLoop();

        if (peelingSound)
        {
            inGameLoopAudioSource.clip = peelingSound;
            inGameLoopAudioSource.Play();
        }
    }

    public void PlayBoilingSound()
    {
        StopInGameLoop();

        if (boilingSound)
        {
            inGameLoopAudioSource.clip = boilingSound;
            inGameLoopAudioSource.Play();
        }
    }

    public void PlayBakingSound()
    {
        StopInGameLoop();
        
        if (bakingSound)
        {
            inGameLoopAudioSource.clip = bakingSound;
            inGameLoopAudioSource.Play();
        }
    }

    public void PlayDrinkPouringSound()
    {
        StopInGameLoop();
        
        if (drinkPouring)
        {
            inGameLoopAudioSource.clip = drinkPouring;
            inGameLoopAudioSource.Play();
        }
    }

    public void PlayDrinkingSound()
    {
        StopInGameLoop();

        if (drinkingSound)
        {
            inGameLoopAudioSource.clip = drinkingSound;
            inGameLoopAudioSource.Play();
        }
    }

    public void PlayMixingSound()
    {
        StopInGameLoop();

        if (mixing1Sound)
        {
            inGameLoopAudioSource.clip = mixing1Sound;
            inGameLoopAudioSource.Play();
        }
    }

    public void PlayPouringSound()
    {
        StopInGameLoop();

        if (pouring1Sound)
        {
            inGameLoopAudioSource.clip = pouring1Sound;
            inGameLoopAudioSource.Play();
        }
    }

    /// <summary>
    /// Spoon calls this when the press ends and when mixing finishes. There is no null check, so
    /// inGameLoopAudioSource must be assigned or this and every loop method throws.
    /// </summary>
    public void StopInGameLoop()
    {
        inGameLoopAudioSource.Stop();
    }

    public void PlayBackgroundSound()
    {
        if (gameBGSound)
        {
            // Setting clip replaces the current background track, and Play starts it from the
            // beginning even if that clip was already playing.
            GetComponent<AudioSource>().clip = gameBGSound;
            GetComponent<AudioSource>().Play();    
        }        
    }

    public void PlayToastEatingSound()
    {
        if (toastSound)
        {
            // PlayOneShot layers the effect over the current clip without replacing it, so music
            // keeps going and several effects can overlap.
            GetComponent<AudioSource>().PlayOneShot(toastSound);
        }
    }

    public void PlayEggCrackSound()
    {
        if (eggCrackSound)
        {
            GetComponent<AudioSource>().PlayOneShot(eggCrackSound);
        }
    }

    public void PlayStoveSound()
    {
        if (stoveSound)
        {
            GetComponent<AudioSource>().PlayOneShot(stoveSound);
        }
    }

    public void PlayNachosPacketSound()
    {
        if (nachoPacketSound)
        {
            GetComponent<AudioSource>().PlayOneShot(nachoPacketSound);
        }
    }

    public void PlayEndGameSound()
    {
        if (endGameBGSound)
        {
            GetComponent<AudioSource>().clip = endGameBGSound;
            GetComponent<AudioSource>().Play();
        }
    }

    public void PlayMenuBackgroundSound()
    {
        if (menuBGSound)
        {
            GetComponent<AudioSource>().clip = menuBGSound;
            GetComponent<AudioSource>().Play();  
        }       
    }

    public void PlayButtonClickSound()
    {
        if (buttonClickSound)
        {
            GetComponent<AudioSource>().PlayOneShot(buttonClickSound);
        }
    }

    public void PlayButtonClickSound2()
    {
        if (buttonClickSound2)
        {
            GetComponent<AudioSource>().PlayOneShot(buttonClickSound2);
        }
    }

    public void PlayKetchupSound()
    {
        if (ketchupSound)
        {
            GetComponent<AudioSource>().PlayOneShot(ketchupSound);
        }
    }

    public void PLayFriesCuttingSound()
    {
        if (friesCuttingSound)
        {
            GetComponent<AudioSource>().PlayOneShot(friesCuttingSound);
        }
    }

    public void PlayCameraClickSound()
    {
        if (cameraSound)
        {
            GetComponent<AudioSource>().PlayOneShot(cameraSound);
        }
    }

    public void PlayDeco1Sound()
    {
        if (deco1Sound)
        {
            GetComponent<AudioSource>().PlayOneShot(deco1Sound);
        }
    }

    public void PlayDeco2Sound()
    {
        if (deco2Sound)
        {
            GetComponent<AudioSource>().PlayOneShot(deco2Sound);
        }
    }

    public void PlayDeco3Sound()
    {
        if (deco3Sound)
        {
            GetComponent<AudioSource>().PlayOneShot(deco3Sound);
        }
    }

    public void PlayLevelFailedSound()
    {
        if (levelFailedSound)
        {
            GetComponent<AudioSource>().PlayOneShot(levelFailedSound);
        }
    }

    public void PlayLevelCompleteSound()
    {
        if (levelSuccessSound)
        {
            GetComponent<AudioSource>().PlayOneShot(levelSuccessSound);
        }
    }

    public void PlayPopUpSound()
    {
        if (popUpSound)
        {
            GetComponent<AudioSource>().PlayOneShot(popUpSound);
        }
    }

    public void PlayIAPSucessSound()
    {
        if (iapSuccessSound)
        {
            GetComponent<AudioSource>().PlayOneShot(iapSuccessSound);
        }
    }

    public void PlayDailyBonusSound()
    {
        if (dailyBonusSound)
        {
            GetComponent<AudioSource>().PlayOneShot(dailyBonusSound);
        }
    }

    public void PlayMuteSound()
    {
        isSound = false;
        // Only the main source is muted; inGameLoopAudioSource keeps playing, and the global
        // AudioListener.volume used by the menu toggles is a separate control.
        GetComponent<AudioSource>().mute = true;
    }

    public void PlayUnMuteSound()
    {
        isSound = true;
        GetComponent<AudioSource>().mute = false;
    }
}
