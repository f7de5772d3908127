// Stand-in for the iTween tweening plug-in: MoveTo and ValueTo run as a component on the target, one
// step each frame, and call their onupdate and oncomplete methods by name.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutSine }

	bool move, intValues, sine;
	Vector3 startPosition, endPosition;
	float from, to, delay, time = 1f, elapsed;
	string onUpdate, onComplete;
	GameObject updateTarget, completeTarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) { hash[args[i]] = args[i + 1]; }
		return hash;
	}

	// Moves the target's position to "position" over "time".
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args);
		tween.move = true;
		tween.startPosition = target.transform.position;
		tween.endPosition = (Vector3)args["position"];
	}

	// Sends values from "from" to "to" to "onupdate": whole numbers when both ends are ints.
	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args);
		tween.intValues = args["from"] is int && args["to"] is int;
		tween.from = Convert.ToSingle(args["from"]);
		tween.to = Convert.ToSingle(args["to"]);
	}

	static iTween Launch(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		if (args.ContainsKey("time")) { tween.time = Convert.ToSingle(args["time"]); }
		if (args.ContainsKey("delay")) { tween.delay = Convert.ToSingle(args["delay"]); }
		object ease = args["easeType"];
		tween.sine = ease is EaseType ? (EaseType)ease == EaseType.easeInOutSine : "easeInOutSine".Equals(ease);
		tween.onUpdate = args["onupdate"] as string;
		tween.updateTarget = args["onupdatetarget"] as GameObject ?? target;
		tween.onComplete = args["oncomplete"] as string;
		tween.completeTarget = args["oncompletetarget"] as GameObject ?? target;
		return tween;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) { return; }
		float t = time <= 0 ? 1f : Mathf.Clamp((elapsed - delay) / time, 0f, 1f);
		float eased = sine ? -0.5f * ((float)Math.Cos(Math.PI * t) - 1f) : t;
		if (move) {
			transform.position = Vector3.Lerp(startPosition, endPosition, eased);
		}
		if (onUpdate != null) {
			float value = from + (to - from) * eased;
			updateTarget.SendMessage(onUpdate, intValues ? (object)Mathf.RoundToInt(value) : value);
		}
		if (t >= 1f) {
			if (onComplete != null) { completeTarget.SendMessage(onComplete); }
			Destroy(this);
		}
	}
}
