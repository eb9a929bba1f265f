/*
 * Grows a loading bar over time and shows interstitial ads along the way: one when the bar reaches
 * halfway and another when it fills. When it fills, the bar also restarts and, if a target object
 * is set, the named method is called on it through SendMessage.
 */
using UnityEngine;
using UnityEngine.UI;

public class BarLoader : MonoBehaviour {
    [SerializeField]
    private Image bar;
    [SerializeField]
    private Image barLoad;
    [SerializeField]
    private GameObject objectForCall;
    [SerializeField]
    [Range(0.01f, 5.0f)]
    private float updateFrequancy = 1f;
    [SerializeField]
    private string method;
    [SerializeField]
    private float maxVal = 100;

    private float timer;
    private float steep;
    private float max_size;
    private PanelsController controller;
    private bool isShowed;
	// Use this for initialization
	void Start () {
        isShowed = false;
        controller = GameObject.Find("Canvas").GetComponent<PanelsController>();
        max_size = barLoad.rectTransform.rect.width;
        // steep is width per second, so the bar fills after maxVal seconds whatever its width:
        // with 100, the halfway ad fires at 50 s and the refill at 100 s.
        steep = max_size / maxVal;
        Debug.Log("Size x = " + barLoad.rectTransform.rect.width);
	}
	
	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime;
        float pos = timer * steep;
        if (pos >= max_size)
        {
            timer = 0;
            // Clearing isShowed rearms the halfway ad for the next cycle.
            isShowed = false;
            if (objectForCall != null)
            {
                Debug.Log("SERVER BUSY!");
                showVideo();
                objectForCall.SendMessage(method);
            }
        }
        else if (pos >= max_size/2 && !isShowed)
        {
            isShowed = true;
            showVideo();            
        }
       
        // The width offset runs from -max_size at timer 0 up to 0 when the bar is full.
        barLoad.rectTransform.sizeDelta= new Vector2(-max_size + timer * steep, 0);
	}

    public void startBar()
    {
        timer = 0;
        showVideo();
    }

    public void StopBar()
    {
    }
    public void showVideo(){
        AdsManager.instance.ShowInterstitial();
        Analytics.instance.LogEvent("ShowAds","Loading - Timer");
        Debug.Log("Ads - Loading - Timer");
    }
}
