/*
 * Plays a camera click sound when the button is pressed, then takes the gallery screenshot 0.2
 * seconds later.
 */
using UnityEngine;

public class CaptureScreenShot : MonoBehaviour {

	public GameObject cameraFlashObject;
	public GameObject[] buttons;
	public GameObject logos;
	public void CameraBtnClick()
	{
		Singleton<SoundManager>.Instance.PlayCameraClickSound();
		Invoke("SetCameraFlashOff",0.2f);
	}

	void EnableButtons()
	{

		
	}

	void SetCameraFlashOff()
	{
		
		Singleton<CaptureGalleryScreenshot>.Instance.TakeScreenshot();
	}
}
