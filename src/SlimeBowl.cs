/*
 * Plays the pour of slime into the chosen mould: a press hides the hint, collider and shape
 * scroll, then three Invoke steps swap pouringTextures frames while filling the shape to half and
 * then full, and finally stop the loop sound and hand off to the panel's ActivateMachineTop.
 */
using UnityEngine;

public class SlimeBowl : MonoBehaviour {
	public UITexture pouringTex;
	public Texture[] pouringTextures;
	public UITexture selectedShapeSlime;
	public GameObject bowlGesture;
	public MouldMakingPanel mmObj;
	void OnPress(bool isPressed) {
		if (isPressed) {
			bowlGesture.SetActive(false);
			GetComponent<BoxCollider>().enabled = false;
			mmObj.shapeScroll.gameObject.SetActive(false);
			pouringTex.gameObject.SetActive(true);
			Singleton<SoundManager>.Instance.PlayBoilingSound();
			Invoke ("NextPouringFrame",0.3f);
		}
	}

	void NextPouringFrame(){
		selectedShapeSlime.fillAmount=0.5f;
		// pouringTextures must hold at least two textures.
		pouringTex.mainTexture = pouringTextures[0];
		Invoke ("NextPouringFrame2",0.3f);
	}
	void NextPouringFrame2(){
		selectedShapeSlime.fillAmount=1;
		pouringTex.mainTexture = pouringTextures[1];
		Invoke ("NextPouringFrame3",0.2f);
	}
	void NextPouringFrame3(){
		Singleton<SoundManager>.Instance.StopInGameLoop ();
		pouringTex.gameObject.SetActive(false);
		mmObj.ActivateMachineTop ();
	}


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
