/*
 * Persistent singleton that forwards ad requests to an Android Java class. Each public method
 * creates a new AndroidJavaObject for that class, calls one named method on it, then reports the
 * event through Analytics.instance. The first instance survives scene loads, and any later copy
 * destroys its own GameObject in Awake. Analytics.instance must already be set before any Show or
 * Hide call.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public static AdsManager instance;

	void Awake()
	{
		if (instance)
		{
			DestroyImmediate (gameObject);
		}
		else 
		{
			DontDestroyOnLoad (gameObject);
			instance = this;
		}
	}

	public void ShowInterstitial()
	{
		AndroidJavaObject androidApi = new AndroidJavaObject ("com.external.ads.AndroidApi");
		androidApi.Call ("showInter");
		Analytics.instance.LogEvent ("ShowAds", "Inerstitial");
		Debug.Log ("inter");
	}

	public void ShowUnityAdsInter()
	{
		AndroidJavaObject androidApi = new AndroidJavaObject ("com.external.ads.AndroidApi");
		androidApi.Call ("showUnity");
		Analytics.instance.LogEvent ("ShowAds", "UnityAds");
		Debug.Log ("inter - unityads");
	}

	public void ShowRewarded()
    {
		AndroidJavaObject androidApi = new AndroidJavaObject ("com.external.ads.AndroidApi");
		androidApi.Call ("rewardCall");
		Analytics.instance.LogEvent ("ShowAds", "Reward");
		Debug.Log ("reward");
	}

	public void ShowBanner()
	{
		AndroidJavaObject androidApi = new AndroidJavaObject ("com.external.ads.AndroidApi");
		androidApi.Call ("showBanner");
		Analytics.instance.LogEvent ("ShowAds", "ShowBanner");
		Debug.Log ("show banner");
	}

	public void HideBanner()
	{
		AndroidJavaObject androidApi = new AndroidJavaObject ("com.external.ads.AndroidApi");
		androidApi.Call ("hideBanner");
		Analytics.instance.LogEvent ("ShowAds", "HideBanner");
		Debug.Log ("hide banner");
	}
}
