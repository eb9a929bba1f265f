/*
 * Show only writes a log line; Start is empty.
 */
using UnityEngine;

public class AdsInitialize : MonoBehaviour
{
    public string keyAds;

    void Start()
    {
    }

    public void Show()
	{
		Debug.Log("Show ads");
	}

}
