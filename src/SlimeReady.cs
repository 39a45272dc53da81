/*
 * Plays a bounce on a slime when it is pressed: the second click sound plays, and the position,
 * rotation and scale tweens restart from the beginning. A slime tagged MainSlime also reactivates
 * every small slime and replays its position tween. DeactivateAfterTween hides whatever object it
 * is given.
 */
using UnityEngine;

public class SlimeReady : MonoBehaviour 
{
    public TweenPosition posTween;
    public TweenRotation rotTween;
    public TweenScale scaleTween;
    public GameObject[] smallSlimes;

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            Singleton<SoundManager>.Instance.PlayButtonClickSound2();
            // Resetting first makes each press replay the tweens from their start, even while a
            // tween is still running.
            posTween.ResetToBeginning();
            rotTween.ResetToBeginning();
            scaleTween.ResetToBeginning();

            posTween.PlayForward();
            rotTween.PlayForward();
            scaleTween.PlayForward();

            if (gameObject.tag.Equals("MainSlime"))
            {
                foreach (GameObject item in smallSlimes)
                {
                    item.GetComponent<TweenPosition>().ResetToBeginning();
                    item.GetComponent<TweenPosition>().gameObject.SetActive(true);
                    item.GetComponent<TweenPosition>().PlayForward();
                }
            }
        }
    }

    public void DeactivateAfterTween(GameObject obj)
    {
        obj.SetActive(false);
    }

    void Start () 
    {
		
	}
	
    void Update () 
    {
		
	}
}
