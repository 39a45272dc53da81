/*
 * Mixes ingredients while the spoon is held down: a press starts the mixing sound and the mixture
 * animation, and a release stops both. On each held frame every ingredient texture loses 0.01
 * alpha and the mixture gains 0.005 until it reaches 1. The spoon is then disabled and hidden, the
 * mixture is held on animation frame 2, and SlimeMakingPanel advances gameFlow and launches the
 * next item.
 */
using UnityEngine;

public class Spoon : MonoBehaviour 
{
    public GameObject spoonGesture;
    public bool isMixing;
    public UITexture[] objectsToMix;
    public UI2DSpriteAnimation mixtureAnimation;
    public UI2DSprite mixture;
    public SlimeMakingPanel smObj;

    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            isMixing = true;
            spoonGesture.SetActive(false);
            Singleton<SoundManager>.Instance.PlayMixingSound();
            mixtureAnimation.enabled = true;
        }
        else
        {
            isMixing = false;
            spoonGesture.SetActive(true);
            Singleton<SoundManager>.Instance.StopInGameLoop();
            mixtureAnimation.enabled = false;
        }
    }
    
    void Start () 
    {
		
	}
	
    void Update () 
    {
        // Turns the spoon to face by side: at or left of local x 0 it is flipped horizontally, to
        // the right it is drawn normally.
        if (transform.localPosition.x <= 0)
        {
            gameObject.GetComponent<UITexture>().flip = UIBasicSprite.Flip.Horizontally;
        }
        else if (transform.localPosition.x > 0)
        {
            gameObject.GetComponent<UITexture>().flip = UIBasicSprite.Flip.Nothing;
        }

        if (isMixing)
        {
            // The fade is counted per frame, not per second: from alpha 0 the mixture needs about
            // 200 held frames to reach 1, so mixing speed depends on frame rate.
            if(mixture.alpha < 1f)
            {
                foreach (UITexture obj in objectsToMix)
                {
                    obj.alpha = obj.alpha - 0.01f;
                }
                mixture.alpha = mixture.alpha + 0.005f;
            }
            else
            {
                // Drag and collider are turned off and the object is deactivated, so Update stops
                // and this completion branch runs only once.
                gameObject.GetComponent<UIDragObject>().enabled = false;
                gameObject.GetComponent<BoxCollider>().enabled = false;

                Singleton<SoundManager>.Instance.StopInGameLoop();

                gameObject.SetActive(false);
                mixtureAnimation.enabled = false;
                mixtureAnimation.gameObject.GetComponent<UI2DSprite>().sprite2D = mixtureAnimation.frames[2];
                smObj.gameFlow++;
                smObj.LaunchNextItem();
            }
        }
    }
}
