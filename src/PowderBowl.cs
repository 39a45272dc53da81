/*
 * Pours powder, or water when the object is named WaterBottle, into the bowl: a press tilts the
 * container and after one second starts the particles and sets isPouring, then Update grows the
 * bowl's fill until full, stops the particles and advances the panel's gameFlow.
 */
using UnityEngine;

public class PowderBowl : MonoBehaviour {
	public TweenRotation bowlRotation;
	public GameObject bowlGesture;
	public EllipsoidParticleEmitter powderParticle;
	public GameObject waterParticles;
	public bool isPouring;
	public UITexture powderInBowl;
	public SlimeMakingPanel smObj;
	void OnPress(bool isPressed) {
		if (isPressed) {
			Singleton<SoundManager>.Instance.PlayButtonClickSound();
			GetComponent<BoxCollider>().enabled = false;
			bowlGesture.SetActive(false);
			bowlRotation.PlayForward();
			Invoke("PourPowder",1f);
		}
	}

	void PourPowder(){
		if (gameObject.name.Equals ("WaterBottle")) {
		// Handling the Pour Water particles
			waterParticles.SetActive (true);
			Singleton<SoundManager>.Instance.PlayDrinkPouringSound();
		} else {
			powderParticle.emit = true;
			Singleton<SoundManager>.Instance.PlayPouringSound();
		}

		isPouring = true;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (isPouring) {
			if (powderInBowl.fillAmount < 1f) {
				// At 0.005 per frame an empty fill needs about 200 frames, so the pour lasts
				// longer at lower frame rates.
				powderInBowl.fillAmount +=0.005f;
			} else {
				isPouring = false;
				if (gameObject.name.Equals ("WaterBottle")) {
					// Handling the Pour Water particles
					waterParticles.SetActive (false);
				} else {
					powderParticle.emit = false;
				}
				smObj.gameFlow++;
				smObj.LaunchNextItem();
			}
		}
	}

	public void NearBowl(){
		bowlGesture.SetActive (true);
	}
}
