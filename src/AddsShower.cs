/*
 * Shows an ad in a loop. After a random wait of _adsDelay plus or minus _adsRandomError seconds
 * (58 to 62 by default), it calls AdsInitialize.Show and starts the same coroutine again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AddsShower : MonoBehaviour
{
    [SerializeField]
    private float _adsDelay = 60f;
    [SerializeField]
    private float _adsRandomError = 2f;
    private AdsInitialize ads;

    void Start()
    {
        ads = FindObjectOfType<AdsInitialize>();
        StartCoroutine(ShowAds());
    }

    IEnumerator ShowAds()
    {
        yield return new WaitForSeconds(Random.Range(_adsDelay - _adsRandomError, _adsDelay + _adsRandomError));
        ads.Show();
        // The cycle keeps going until the GameObject is deactivated or destroyed.
        StartCoroutine(ShowAds());
    }
}
