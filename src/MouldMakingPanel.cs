/*
 * Drives the mould-making step. Start tints the slime textures from the colour index stored in
 * GameManager, and picking a shape shows its frame and the bowl. Pressing the machine top slides
 * it up and, one second later, starts a spinning top and a progress bar that Update fills every
 * frame. Once the bar is full, Update slides the top back, resets its rotation, swaps the loop
 * sound and shows the next button.
 */
using UnityEngine;

public class MouldMakingPanel : BasePanel
{
    public Texture[] selectedShapeFramesTex;
    public Texture[] selectedShapeSlimeTex;
    public UITexture shapeFrame;
    public UITexture shapeSlime;
    public UITexture slimeInBowl;
    public UITexture pouringSlime;   

    public GameObject shapeScroll;
    public bool bowlPressed;
    public GameObject machineTop;
    public TweenRotation topRotTween;
    public GameObject topGesture;
    public UIProgressBar progressBar;
    public bool isProgress;
    public GameObject nextButton;
    public GameObject bowlObj;

    public GameObject musicOn;
    public GameObject musicOff;

    void Start()
    {
        // A volume of exactly 0 counts as muted, so the icons start out matching the current
        // global volume.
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

        // slimeColor 0 to 3 maps to red, green, yellow or blue; any other value leaves the colours
        // unchanged.
        if (Singleton<GameManager>.Instance.slimeColor == 0)
        {
            shapeSlime.color = Color.red;
            slimeInBowl.color = Color.red;
            pouringSlime.color = Color.red;
        }
        else if (Singleton<GameManager>.Instance.slimeColor == 1)
        {
            shapeSlime.color = Color.green;
            slimeInBowl.color = Color.green;
            pouringSlime.color = Color.green;
        }
        else if (Singleton<GameManager>.Instance.slimeColor == 2)
        {
            shapeSlime.color = Color.yellow;
            slimeInBowl.color = Color.yellow;
            pouringSlime.color = Color.yellow;
        }
        else if (Singleton<GameManager>.Instance.slimeColor == 3)
        {
            shapeSlime.color = Color.blue;
            slimeInBowl.color = Color.blue;
            pouringSlime.color = Color.blue;
        }
    }

    void Update()
    {
        if (isProgress)
        {
            if (progressBar.value < 1)
            {
                // A fixed step per frame that ignores frame time: from 0 the bar needs about 286
                // frames (1 / 0.0035), roughly 4.8 seconds at 60 fps.
                progressBar.value = progressBar.value + 0.0035f;
            }
            else
            {
                progressBar.gameObject.SetActive(false);
                machineTop.GetComponent<TweenPosition>().PlayReverse();

                // Disabling and resetting the rotation tween, then zeroing the angles, leaves the
                // top upright for the slide back.
                topRotTween.enabled = false;
                topRotTween.ResetToBeginning();
                machineTop.transform.localEulerAngles = Vector3.zero;
                nextButton.SetActive(true);
                Singleton<SoundManager>.Instance.StopInGameLoop();
                Singleton<SoundManager>.Instance.PlayDeco2Sound();
                isProgress = false;
            }
        }
    }

    public void slimeShapePressed(GameObject obj)
    {
        EmitShineParticles.Instance.EmitTheParticles();
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        // The clicked object's name must be an integer that indexes both texture arrays, so an
        // object named "2" selects element 2 of each; int.Parse throws on any other name.
        int selectedShape = int.Parse(obj.name);
        Singleton<GameManager>.Instance.slimeshape = selectedShape;
        
        shapeFrame.mainTexture = selectedShapeFramesTex[selectedShape];
       
        shapeSlime.mainTexture = selectedShapeSlimeTex[selectedShape];
        shapeFrame.gameObject.SetActive(true);
        bowlObj.SetActive(true);
    }

    public void ActivateMachineTop()
    {
        bowlObj.SetActive(false);
        machineTop.SetActive(true);
    }
    public void TopPressed()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        topGesture.SetActive(false);
        // Tweening from the current position lets the later PlayReverse return the top to wherever
        // it started.
        machineTop.GetComponent<TweenPosition>().from = machineTop.transform.localPosition;
        machineTop.GetComponent<TweenPosition>().to = new Vector3(0, 206, 0);
        machineTop.GetComponent<TweenPosition>().ResetToBeginning();
        machineTop.GetComponent<TweenPosition>().PlayForward();
        // Turning off the collider stops a second press from restarting the slide.
        machineTop.GetComponent<BoxCollider>().enabled = false;
        Invoke("ActivateProgressBar", 1f);
    }

    void ActivateProgressBar()
    {
        EmitShineParticles.Instance.EmitTheParticles();
        Singleton<SoundManager>.Instance.PlayBakingSound();
        topRotTween.PlayForward();
        progressBar.gameObject.SetActive(true);
        // Setting the flag hands control to Update, which fills the bar and finishes the step.
        isProgress = true;
    }

    public void NextButtonPressed()
    {
        EmitShineParticles.Instance.EmitTheParticles();
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.PlayingScreen);
    }

	public void OnClickSound()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		// Switches the global volume between 0 and 1 and swaps the icons; any nonzero volume
		// counts as on.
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
