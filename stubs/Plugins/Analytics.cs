// Stand-in for Stan's Assets Google Analytics (SA.Analytics.Google): each hit is printed, never sent.
using UnityEngine;
namespace SA.Analytics.Google
{
    public class GoogleAnalyticsClient
    {
        public void SendEventHit(string category, string action, string label, int value, bool nonInteraction)
        {
            Debug.Log(string.Format("[Analytics] event {0} / {1} / {2} = {3}{4}", category, action, label, value, nonInteraction ? " (non-interaction)" : ""));
        }
    }

    public static class Manager
    {
        public static GoogleAnalyticsClient Client { get; } = new GoogleAnalyticsClient();
    }
}
