using UnityEngine;
using Firebase.Analytics;

/// <summary>
/// Sends the game's events to Firebase Analytics.
/// </summary>
public class FirebaseManager : MonoBehaviour
{
    public static FirebaseManager instance = null;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    public void SendCustomEvent(string eventName)
    {
        FirebaseAnalytics.LogEvent(eventName);
    }
}
