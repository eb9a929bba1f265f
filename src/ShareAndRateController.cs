/*
 * Passes the configured pointcut string to the Android share and rate helpers.
 */
using UnityEngine;

public class ShareAndRateController : MonoBehaviour {
    [SerializeField]
    private string _pointcut = "MainMenu";

    public void OnShareClick()
    {
        AndroidUtils.Share(_pointcut);
    }

    public void OnRateClick()
    {
        AndroidUtils.Rate(_pointcut);
    }
}
