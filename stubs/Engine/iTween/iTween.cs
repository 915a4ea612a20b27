// Stand-in for iTween (global class): ScaleBy and ScaleTo tween transform.localScale over scaled time. As in iTween,
// the tween is an iTween component added to the target; a new tween replaces a running one; a finished tween removes
// itself; a pingPong tween runs forward and back forever. Only the linear ease is written.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum LoopType { none, pingPong }
	public enum EaseType { linear }

	Vector3 from, to;
	float startTime, duration;
	LoopType loopType;

	public static void ScaleBy(GameObject target, Vector3 amount, float time) {
		Vector3 s = target.transform.localScale;
		Launch(target, new Vector3(s.x * amount.x, s.y * amount.y, s.z * amount.z), time, LoopType.none);
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		Launch(target, (Vector3)args["scale"], Convert.ToSingle(args["time"]),
			args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none);
	}

	static void Launch(GameObject target, Vector3 to, float time, LoopType loopType) {
		iTween running = target.GetComponent<iTween>();
		if (running) Destroy(running);
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.localScale;
		tween.to = to;
		tween.startTime = Time.time;
		tween.duration = time;
		tween.loopType = loopType;
	}

	void Update() {
		float t = (Time.time - startTime) / duration;
		if (loopType == LoopType.none && Time.time >= startTime + duration) {
			transform.localScale = to;
			Destroy(this);
			return;
		}
		if (loopType == LoopType.pingPong) { t %= 2; if (t > 1) t = 2 - t; }
		transform.localScale = Vector3.Lerp(from, to, t);
	}
}
