/*
 * Logs a start event to the Analytics component on the same object once, then logs and sends a
 * processed event about every update_Time seconds (5 by default).
 */
using UnityEngine;
using UnityEngine.Analytics;

[RequireComponent(typeof(Analytics))]
public class AnalyticsAutoStart : MonoBehaviour {

    private const string PROCESSED_TITLE = "PROC_TITLE";
    private const string PROCESSED = "PROCESSED";
    private const string START_TITLE = "START_TITLE";
    private const string START = "START";
    private float current_time;
    [SerializeField]
    private float update_Time = 5f;

	// Use this for initialization
	void Start () 
    {
        var analytics = GetComponent<Analytics>();
        analytics.LogEvent(START_TITLE, START);
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Time is added only on frames that don't fire, and the overshoot is dropped by resetting
        // to zero, so with 5 s at 60 fps the event goes out about every 5 s plus one frame.
        if (current_time >= update_Time)
        {
            current_time = 0f;
            Debug.Log(PROCESSED);
            SendProcessed();
        }
        else
        {
            current_time += Time.deltaTime;
        }
        
        
	}
    private void SendProcessed()
    {
        var analytics = GetComponent<Analytics>();
        analytics.LogEvent(PROCESSED_TITLE, PROCESSED);
    }
}
