/*
 * Sends game events as event hits through the SA.Analytics.Google client; the overload without a
 * value sends 300.
 */
using SA.Analytics.Google;

public class GoogleAnalyticsService
{
	public GoogleAnalyticsService()
	{
		
	}
	
	public void StopSession()
	{

	}
	
	public void SendEvent( string category, string action, string label)
	{
		Manager.Client.SendEventHit ( category, action, label, 300, false);
	}

    public void SendEvent(string category, string action, string label, int value)
    {
        Manager.Client.SendEventHit(category, action, label, value, false);
    }
}
