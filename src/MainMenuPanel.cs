/*
 * Runs the main menu: it starts the menu music, shows an interstitial ad eight seconds after
 * opening and opens external pages. It also toggles global audio, and on Play it starts ad
 * scheduling and video fetching before pushing the slime-making state one second later.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class MainMenuPanel : BasePanel 
{
    public GameObject musicOn, musicOff;
	void Start () 
    {
        Singleton<SoundManager>.Instance.PlayMenuBackgroundSound();
        // Invoke finds the method by its name, so this string must match showInterstitialAd
        // exactly.
        Invoke("showInterstitialAd", 8f);
    }

    public void OnClickPrivacyPolicy()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        Application.OpenURL("https://studio.example/privacy-policy/");
    }
    public void OnClickFeedBack()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gooapp");
    }
    public void OnClickMoreGames()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
    }

	public void OnClickPlay () 
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        EmitShineParticles.Instance.EmitTheParticles();
        // The panel switch waits one second after the click sound and particles have started.
        Invoke("DelayedLaunch", 1f);
        AlriVanAdsManager ad = AlriVanAdsManager.instance();
        ad.startScheduling();
        ad.fetchVideo();
        
	}

    public void showInterstitialAd()
    {
        AlriVanAdsManager.instance().showInterstitial();
    }
    
    void DelayedLaunch()
    {
        GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.SlimeMaking);
    }

    public void OnClickSound()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();

        // The global AudioListener volume is the mute state: 0 becomes 1 and any other value
        // becomes 0. Exactly one of the two icons stays active so they show the current state.
        if (AudioListener.volume == 0)
        {
            AudioListener.volume = 1;
            musicOff.SetActive(false);
            musicOn.SetActive(true);
        }
        else
        {
            AudioListener.volume = 0;
            musicOff.SetActive(true);
            musicOn.SetActive(false);
        }
    }
}
