using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stores the last notification payload detail in a static field so the static callback can write
/// it without an instance.
/// </summary>
public class GCM : MonoBehaviour
{
	static string extraMessage;
		
	// Use this for initialization
	void Start ()
	{
		// Cleared on start so a value from an earlier scene does not carry over.
		extraMessage = null;	
		OneSignal.Init("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", HandleNotification);
		OneSignal.EnableInAppAlertNotification(true);
	}
	
	void TagsReceived(Dictionary<string, object> tags) { foreach(var kvp in tags){ print(kvp.Key + ":" + kvp.Value); }}
	
	// Called when your app is in focus and a notificaiton is recieved.
	// The name of the method can be anything as long as the signature matches.
	// Method must be static or this object should be marked as DontDestroyOnLoad
	static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive) {
		if (additionalData != null) {
			if (additionalData.ContainsKey("discount")){
				// The cast assumes the "discount" value is a string; any other type throws here.
				extraMessage = (string)additionalData["discount"];
			}
			else if (additionalData.ContainsKey("actionSelected")) {
				extraMessage = "Pressed ButtonId: " + additionalData["actionSelected"];
			}
		}
	}
}
