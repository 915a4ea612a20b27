// Stand-in for UnityAndroidExtras (Android toast and alert plugin, global class): a toast is printed through
// UnityEngine.Player.Output as "[toast] message"; there are no alert views, so onAlertViewButtonClicked is only held.
using System;
using UnityEngine;

public class UnityAndroidExtras {
	public static UnityAndroidExtras instance = new UnityAndroidExtras();
	public static Action onAlertViewButtonClicked;

	public void Init() { }

	public void makeToast(string message, int length) {
		Player.Output("[toast] " + message);
	}
}
