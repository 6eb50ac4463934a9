// Working replacement for the LeanTween tween library, not the library: only the calls the game's
// scripts make. A tween runs from the value at its start to its target over scaled game time,
// eased, ends on the target exactly and then calls its onComplete once. The tweens belong to a
// LeanTween behaviour in the level, which the engine updates like any other and drops with it.
using System;
using System.Collections.Generic;
using UnityEngine;

// No ease is linear.
public enum LeanTweenType { linear, easeOutBack, easeOutCubic, easeInOutCubic }

public class LTDescr {
	internal GameObject target;
	internal bool isScale;
	// The one axis tweened, or -1 for all three.
	internal int axis;
	internal Vector3 from, to;
	internal float time;
	internal double passed;
	internal LeanTweenType ease;
	internal Action onComplete;

	public LTDescr setEase (LeanTweenType easeType) {
		ease = easeType;
		return this;
	}

	public LTDescr setOnComplete (Action onComplete) {
		this.onComplete = onComplete;
		return this;
	}

	// One frame of the tween; true once it has ended.
	internal bool Step () {
		// A tween starts from the value at its first frame.
		if (passed == 0) {
			from = isScale ? target.transform.localScale : target.transform.position;
		}
		passed += Time.deltaTime;
		bool done = passed >= time - 1e-6;
		float t = done ? 1 : Ease((float)(passed / time));
		Vector3 value = isScale ? target.transform.localScale : target.transform.position;
		for (int i = 0; i < 3; i++) {
			if (axis < 0 || axis == i) {
				value[i] = done ? to[i] : from[i] + (to[i] - from[i]) * t;
			}
		}
		if (isScale) {
			target.transform.localScale = value;
		} else {
			target.transform.position = value;
		}
		if (done && onComplete != null) {
			onComplete();
		}
		return done;
	}

	float Ease (float t) {
		float u = 1 - t;
		switch (ease) {
		case LeanTweenType.easeOutBack:
			// Overshoots the target a little before it settles.
			return 1 - 2.70158f * u * u * u + 1.70158f * u * u;
		case LeanTweenType.easeOutCubic:
			return 1 - u * u * u;
		case LeanTweenType.easeInOutCubic:
			return t < 0.5f ? 4 * t * t * t : 1 - 4 * u * u * u;
		default:
			return t;
		}
	}
}

public class LeanTween : MonoBehaviour {

	List<LTDescr> tweens = new List<LTDescr>();

	void Update () {
		foreach (LTDescr tween in tweens.ToArray()) {
			if (tween.Step() == true) {
				tweens.Remove(tween);
			}
		}
	}

	static LTDescr Add (GameObject target, bool isScale, int axis, Vector3 to, float time) {
		GameObject holder = GameObject.Find("~LeanTween") ?? new GameObject("~LeanTween");
		LeanTween runner = holder.GetComponent<LeanTween>() ?? holder.AddComponent<LeanTween>();
		LTDescr tween = new LTDescr { target = target, isScale = isScale, axis = axis, to = to, time = time };
		runner.tweens.Add(tween);
		return tween;
	}

	public static LTDescr scale (GameObject target, Vector3 to, float time) {
		return Add(target, true, -1, to, time);
	}

	public static LTDescr scaleX (GameObject target, float to, float time) {
		return Add(target, true, 0, new Vector3(to, 0, 0), time);
	}

	public static LTDescr scaleY (GameObject target, float to, float time) {
		return Add(target, true, 1, new Vector3(0, to, 0), time);
	}

	public static LTDescr moveX (GameObject target, float to, float time) {
		return Add(target, false, 0, new Vector3(to, 0, 0), time);
	}

	public static LTDescr moveY (GameObject target, float to, float time) {
		return Add(target, false, 1, new Vector3(0, to, 0), time);
	}
}
