/*
 * Runs the slime-play screen. The shape chosen earlier, held in GameManager.slimeshape, is shown
 * on the current slime slot and on every mini slime, and its scroll item is greyed out. Each
 * further tapped shape fills the next slime slot. Next hides the picker and shows the final object
 * and a video ad. Home and Play Again pop navigation back to the main menu or to slime making. The
 * sound toggle keeps two icons in step with AudioListener.volume.
 */
using UnityEngine;

public class SlimePlaying : BasePanel 
{
    public Texture[] slimeTextures;
    public UITexture[] slime;
    public int slimeIndex;
    public UITexture[] minislimes;
    public GameObject scrollBG;
    public GameObject slimeScrollView;
    public GameObject[] scrollItems;
    public GameObject finalObject;
    public GameObject nextButton;
    public GameObject musicOn, musicOff;

    void Start()
    {
        // The icons start out matching the current global volume, which another panel may already
        // have muted.
        if (AudioListener.volume == 0)
        {
            musicOff.SetActive(true);
            musicOn.SetActive(false);
        }
        else
        {
            musicOff.SetActive(false);
            musicOn.SetActive(true);
        }

        // The chosen shape's scroll item loses its click handler and turns grey, so it cannot be
        // picked again.
        scrollItems[GameManager.Instance.slimeshape].GetComponent<UIEventTrigger>().onClick = null;
        scrollItems[GameManager.Instance.slimeshape].GetComponent<UITexture>().color = Color.gray;

        // slimeIndex is the slot showing the latest shape; here it still holds its serialized
        // starting value.
        slime[slimeIndex].mainTexture = slimeTextures[GameManager.Instance.slimeshape];
        foreach (UITexture item in minislimes)
        {
            item.mainTexture = slimeTextures[GameManager.Instance.slimeshape];
        }
    }
    
    void Update()
    {
       
    }

    public void slimeShapePressed(GameObject obj)
    {
        EmitShineParticles.Instance.EmitTheParticles();
        // If slimeIndex starts at 0, taps fill slots 1 to 8 and any ninth or later tap does
        // nothing, so slime needs at least 9 entries.
        if (slimeIndex < 8)
        {
            // The tapped object's name must be an integer that indexes slimeTextures; int.Parse
            // throws on any other name.
            int selectedShape = int.Parse(obj.name);
            
            // The index is increased before use, so each tap fills the slot after the current one.
            slimeIndex++;
            obj.gameObject.GetComponent<UITexture>().color = Color.gray;
            obj.gameObject.GetComponent<UIEventTrigger>().onClick = null;

            Singleton<SoundManager>.Instance.PlayButtonClickSound();
            slime[slimeIndex].mainTexture = slimeTextures[selectedShape];
            slime[slimeIndex].gameObject.SetActive(true);
            nextButton.SetActive(true);            
        }
    }

    public void NextButtonPressed()
    {
        EmitShineParticles.Instance.EmitTheParticles();
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        scrollBG.SetActive(false);
        slimeScrollView.SetActive(false);
        nextButton.SetActive(false);
        musicOff.SetActive(false);
        musicOn.SetActive(false);
        finalObject.SetActive(true);
        AlriVanAdsManager ad = AlriVanAdsManager.instance();
        // Ad scheduling stops when the slime is finished and starts again from PlayAgainPressed.
        ad.stopScheduling();
        ad.showVideo();
    }

    public void HomeButtonPressed()
    {
        EmitShineParticles.Instance.EmitTheParticles();
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        GameNavigationController.Instance.PopMenuToState(GameNavigationController.GameState.MainMenu);
    }
    public void PlayAgainPressed()
    {
        EmitShineParticles.Instance.EmitTheParticles();
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        GameNavigationController.Instance.PopMenuToState(GameNavigationController.GameState.SlimeMaking);
        AlriVanAdsManager.instance().startScheduling();
    }

    public void OnClickSound()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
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
