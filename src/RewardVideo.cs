/*
 * Offers a rewarded ad that raises the gold multiplier by 0.2 for each finished video. Update then
 * keeps the button disabled for _rewardDelayTimeMin minutes after the last finished video.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RewardVideo : MonoBehaviour {


    public Text textLevel;
    [SerializeField]
    private Button _button;

    [SerializeField]
    private ArmyGoldSystem _goldSystem;

    /// <summary>
    /// Static, so the cooldown is shared by all instances and lasts across scene loads. Its
    /// default, DateTime.MinValue, leaves the button enabled until the first reward.
    /// </summary>
    private static DateTime _lastClick;

    [SerializeField]
    private float _rewardDelayTimeMin = 5f;

    public void OnRewardClicked()
    {
        AdsManager.instance.ShowRewarded();
    }

    private void Update()
    {
        // With a delay of 5, a video finished at time T keeps the button off until T plus five
        // minutes.
        if (_lastClick.AddMinutes(_rewardDelayTimeMin) < DateTime.Now)
        {
            _button.interactable = true;
        }
        else
        {
            Debug.Log("rewarded");
            _button.interactable = false;
        }
    }

    public void onRewardedVideoLoaded()
    {
    }
 
    public void onRewardedVideoFailedToLoad()
    {
    }
 
    public void onRewardedVideoShown()
    {
    }
 
    public void onRewardedVideoFinished()
    {
        _lastClick = DateTime.Now;
        _goldSystem.BaseGoldMultiple += 0.2f;

        Analytics.instance.LogEvent("Rewarded", textLevel.text + " " + _goldSystem.CurrentGold);
    }
 
    public void onRewardedVideoClosed()
    {
    }

}
