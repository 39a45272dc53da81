using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using ChartboostSDK;

public class AlriVanAdsManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		AppLovin.InitializeSdk();
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", true);
		showBanner (false);
		fetchInterstitial ();
		fetchVideo ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private int showAdDelay = -1;
	public static AlriVanAdsManager instance(){
		// Needs an object tagged GameManager that carries this component. The lookup repeats on
		// every call.
		return GameObject.FindGameObjectWithTag ("GameManager").GetComponent<AlriVanAdsManager> ();
	}

	public void showBanner(bool bottom = true){
		AppLovin.ShowAd (-10000f, (bottom ? -50000 : -40000));
	}

	public void hideBanner(){
	}

	public void fetchInterstitial(){
		Chartboost.cacheInterstitial (CBLocation.Default);
	}

	public void showInterstitial(){
		Chartboost.showInterstitial (CBLocation.Default);
		// Caches the next interstitial straight away so a later call has one ready.
		fetchInterstitial ();

	}

	public void fetchVideo(){
	}

	public void showVideo(){
		StartCoroutine (ShowAdWhenReady ());
	}

	IEnumerator ShowAdWhenReady ()
	{
		// Polls once per frame with no timeout until an ad is ready.
		while (!Advertisement.IsReady ())
			yield return null;

		Advertisement.Show();
	}

	public void stopScheduling(){
		showAdDelay = -1;
		CancelInvoke ();
	}

	public void startScheduling(){
		// Drops a chain still queued, so only one runs.
		CancelInvoke ();
		showAdDelay = 30;
		showAdAfter ();
	}

	public void showAdAfter(){
		// A value of -1 means scheduling is off. stopScheduling also drops the calls already
		// queued with Invoke.
		if (showAdDelay != -1) {
			Invoke ("showInterstitial",2);
			// With a delay of 30, each cycle lasts 32 s: the interstitial shows 2 s in, and the
			// next cycle starts at 32 s.
			Invoke ("showAdAfter", showAdDelay + 2);	//2 seconds extra because our loading screen takes 2 seconds.
		}
	}
}
