/*
 * Persistent singleton that sends analytics to an Android Java class, keeping the first instance
 * and destroying later copies as AdsManager does. Start sets appId from propertyID and calls
 * Initialize. Each LogEvent overload builds a new Java object, sets one to three string fields on
 * it and calls a method chosen by the number of arguments.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Analytics : MonoBehaviour 
{
	public static Analytics instance;
	/// <summary>
	/// Read once in Start as appId, so it must be set in the Inspector before the scene starts.
	/// </summary>
	public string propertyID = string.Empty;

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

	void Start () 
	{
		AndroidJavaObject flurryApi = new AndroidJavaObject ("com.external.analytics.FlurryApi");
		flurryApi.Set<string> ("appId", propertyID);
		flurryApi.Call ("Initialize");
	}

	public void LogEvent(string title)
	{
		AndroidJavaObject flurryApi = new AndroidJavaObject ("com.external.analytics.FlurryApi");
		flurryApi.Set<string> ("title", title);
		flurryApi.Call ("LogEvent");
	}

	public void LogEvent(string title, string option)
	{
		AndroidJavaObject flurryApi = new AndroidJavaObject ("com.external.analytics.FlurryApi");
		flurryApi.Set<string> ("title", title);
		flurryApi.Set<string> ("option", option);
		flurryApi.Call ("LogEventOption");
	}

	public void LogEvent(string title, string option, string comment)
	{
		AndroidJavaObject flurryApi = new AndroidJavaObject ("com.external.analytics.FlurryApi");
		flurryApi.Set<string> ("title", title);
		flurryApi.Set<string> ("option", option);
		flurryApi.Set<string> ("comment", comment);
		flurryApi.Call ("LogEventParameter");
	}
}
