/*
 * Android helpers that open the system share sheet with a prepared plain-text message, or open
 * this app's store listing by its identifier. Each then logs to the Analytics singleton under the
 * shared Title, with the caller's pointcut plus a fixed suffix as the value.
 */
using UnityEngine;

public static class AndroidUtils {

    public const string Title = "UserActions";
    public const string RateString = "_Rate";
    public const string ShareString = "_Share";

	public static void Share(string pointcut) {
        // Builds an ACTION_SEND intent with subject and body extras through JNI, wraps it in a
        // chooser and starts it from Unity's current activity, so it works only in an Android
        // player.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "I play Tactical Epic Battle Simulator on Android");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "The best battle simulator , try and rate this cool game! \nhttps://play.google.com/store/apps/details?id=" + Application.identifier);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "share_via");
        currentActivity.Call("startActivity", jChooser);
        // A pointcut of "Menu" logs "Menu_Share"; Rate below logs "Menu_Rate" the same way.
        Analytics.instance.LogEvent(Title, pointcut + ShareString);
	}
	
	public static void Rate(string pointcut) {
	    Application.OpenURL("market://details?id=" + Application.identifier);
		Analytics.instance.LogEvent(Title, pointcut + RateString);
	}
	
}
