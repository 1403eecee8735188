// Stand-in for the Google Analytics plug-in: it prints what it would send.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void StartSession()
    {
        Debug.Log("GoogleAnalyticsV4: start session");
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("GoogleAnalyticsV4: event " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
    }

    public void StopSession()
    {
        Debug.Log("GoogleAnalyticsV4: stop session");
    }
}
