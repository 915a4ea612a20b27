// Stand-in for CameraFade (global class, a full-screen colour fade): nothing is drawn; the fade's onFinish runs once
// delay + duration of scaled time have passed. A new fade replaces the running one. The fade lives on a
// DontDestroyOnLoad object named "CameraFade".
using System;
using UnityEngine;

public class CameraFade : MonoBehaviour {
	static CameraFade instance;
	float endTime;
	Action onFinish;

	public static void StartAlphaFade(Color newScreenOverlayColor, bool isFadeIn, float fadeDuration, float fadeDelay, Action OnFadeFinish) {
		if (!instance) {
			GameObject go = new GameObject("CameraFade");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<CameraFade>();
		}
		instance.endTime = Time.time + fadeDelay + fadeDuration;
		instance.onFinish = OnFadeFinish;
	}

	void Update() {
		if (onFinish == null || Time.time < endTime) return;
		Action finish = onFinish;
		onFinish = null;
		finish();
	}
}
