/*
 * Start plays the background music, stores a random colour index in GameManager for the
 * mould-making panel to read, and tints the mixture sprites while keeping them invisible.
 * LaunchNextItem swaps flow items according to gameFlow, which it does not change itself. Once
 * gameFlow reaches 5, the call shows the next button, which moves on to mould making.
 */
using UnityEngine;

/// <summary>
/// Slime-making screen. It picks the random slime colour and steps through gameFlowItems one at a time.
/// </summary>
public class SlimeMakingPanel : BasePanel
{
    public int gameFlow;
    public GameObject[] gameFlowItems;
    public GameObject bowlObject;
    public UI2DSprite mixture;
    public UI2DSprite mixtureAnimation;

    public GameObject nextButton;

    public GameObject musicOn;
    public GameObject musicOff;

    void Start()
    {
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
        Singleton<SoundManager>.Instance.PlayBackgroundSound();
        // The integer overload of Random.Range excludes its maximum, so the index is 0 to 3,
        // matching the four colour branches.
        Singleton<GameManager>.Instance.slimeColor = Random.Range(0, 4);
        if (Singleton<GameManager>.Instance.slimeColor == 0)
        {
            mixture.color = Color.red;
            mixtureAnimation.color = Color.red;
        }
        else if (Singleton<GameManager>.Instance.slimeColor == 1)
        {
            mixture.color = Color.green;
            mixtureAnimation.color = Color.green;
        }
        else if (Singleton<GameManager>.Instance.slimeColor == 2)
        {
            mixture.color = Color.yellow;
            mixtureAnimation.color = Color.yellow;
        }
        else if (Singleton<GameManager>.Instance.slimeColor == 3)
        {
            mixture.color = Color.blue;
            mixtureAnimation.color = Color.blue;
        }
        // The sprites are active but fully transparent until something raises their alpha.
        mixture.alpha = 0;
        mixtureAnimation.alpha = 0;
        mixture.gameObject.SetActive(true);
        mixtureAnimation.gameObject.SetActive(true);
    }

    void Update()
    {
        
    }

    public void LaunchNextItem()
    {
        Singleton<SoundManager>.Instance.StopInGameLoop();
        EmitShineParticles.Instance.EmitTheParticles();
        // gameFlow must be at least 1 here: for example, 3 hides item 2 and shows item 3, while 5
        // hides item 4 and shows the next button.
        if(gameFlow < 5)
        {
            gameFlowItems[gameFlow - 1].SetActive(false);
            gameFlowItems[gameFlow].SetActive(true);
        }
        else
        {
            gameFlowItems[gameFlow - 1].SetActive(false);
            nextButton.SetActive(true);
        }   
    }

    public void NextButtonPressed()
    {
        Singleton<SoundManager>.Instance.StopInGameLoop();
        EmitShineParticles.Instance.EmitTheParticles();
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        // The mould-making panel's Start reads the colour index stored above.
        GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.MouldMaking);
    }
	
	public void OnClickSound()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		// The same mute toggle as in the mould-making panel, kept in step with the icons set in
		// Start.
		if(AudioListener.volume == 0)
		{
			AudioListener.volume = 1;
			musicOff.SetActive(false);
			musicOn.SetActive(true);
		}else{
			AudioListener.volume = 0;
			musicOff.SetActive(true);
			musicOn.SetActive(false);
		}
	
	}
}
