/*
 * Hides the banner once at scene start; needs AdsManager.instance already set.
 */
using UnityEngine;

public class BannerHider : MonoBehaviour
{
    void Start()
    {
        AdsManager.instance.HideBanner();
        Debug.Log("HideBanner - Here");
    }
}
