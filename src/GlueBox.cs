/*
 * Runs the glue step of a slime recipe as a timed chain: a press tilts the box, then Invoke calls
 * scale the drop, move it and, 2.8 seconds after the press, hand control back to the panel.
 */
using UnityEngine;

public class GlueBox : MonoBehaviour {
	public TweenRotation glueRotation;
	public GameObject glueBoxGesture,glueDrop;
	public SlimeMakingPanel smObj;
	void OnPress(bool isPressed) {
		if (isPressed) {
			Singleton<SoundManager>.Instance.PlayButtonClickSound2();
			// Turning off the collider blocks repeat presses while the chain runs.
			GetComponent<BoxCollider>().enabled = false;
			glueBoxGesture.SetActive(false);
			glueRotation.PlayForward();
			Invoke("PourGlue",1f);
		}
	}

	void PourGlue(){
		glueDrop.GetComponent<TweenScale>().PlayForward();
		Invoke ("MoveDrop",0.6f);
	}

	void MoveDrop(){
		glueDrop.GetComponent<TweenPosition>().PlayForward();
		Invoke("NextItem",1.2f);
	}

	void NextItem(){
		glueDrop.transform.parent = smObj.bowlObject.transform;
		smObj.gameFlow++;
		smObj.LaunchNextItem();
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void NearBowl(){
		glueBoxGesture.SetActive (true);
	}
}
