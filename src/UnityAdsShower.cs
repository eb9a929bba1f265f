/*
 * Button handler that asks AdsManager for the Unity Ads interstitial and logs the call.
 */
using UnityEngine;

public class UnityAdsShower : MonoBehaviour
{
    public void ButtonUnityAds() //SHOW UNITY ADS
    {
        AdsManager.instance.ShowUnityAdsInter();
        Debug.Log("UnityAds - Here");
    }
}
