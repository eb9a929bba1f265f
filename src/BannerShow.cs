/*
 * Shows the banner once at scene start; needs AdsManager.instance already set.
 */
using UnityEngine;

public class BannerShow : MonoBehaviour
{
    void Start()
    {
        AdsManager.instance.ShowBanner();
        Debug.Log("ShowBanner - Here");
    }
}
