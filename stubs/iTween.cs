// Stand-in for iTween, a Unity tweening library that no registry serves: MoveTo and RotateTo with the
// keys the project passes (x, y, position as a Transform or a Vector3, time, delay, easetype,
// islocal). Like iTween, a tween is a component on the moved object, and the object reaches the
// target after delay + time on the engine's clock (1 second when no time is given).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInOutQuad
	}

	Hashtable args;
	bool isRotation;
	bool isRunning;
	float startTime;
	float duration;
	Vector3 from;
	Vector3 to;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		Launch (target, args, false);
	}

	public static void RotateTo (GameObject target, Hashtable args)
	{
		Launch (target, args, true);
	}

	static void Launch (GameObject target, Hashtable args, bool isRotation)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.args = args;
		tween.isRotation = isRotation;
		tween.startTime = Time.time + Number ("delay", args, 0);
		tween.duration = Number ("time", args, 1);
	}

	static float Number (string key, Hashtable args, float fallback)
	{
		return args.ContainsKey (key) ? Convert.ToSingle (args[key]) : fallback;
	}

	// Rotations are local Euler angles; a move is on the local position with islocal, else the world one.
	Vector3 Value
	{
		get { return isRotation ? transform.localEulerAngles : Equals (args["islocal"], true) ? transform.localPosition : transform.position; }
		set
		{
			if (isRotation)
				transform.localEulerAngles = value;
			else if (Equals (args["islocal"], true))
				transform.localPosition = value;
			else
				transform.position = value;
		}
	}

	void Update ()
	{
		if (Time.time < startTime)
			return;
		if (!isRunning)
		{
			// The target is read when the tween begins, after its delay.
			isRunning = true;
			from = Value;
			to = args["position"] is Transform place ? place.position : args["position"] is Vector3 point ? point : from;
			to = new Vector3 (Number ("x", args, to.x), Number ("y", args, to.y), to.z);
		}
		float t = duration <= 0 ? 1 : Math.Min (1, (Time.time - startTime) / duration);
		if (Equals (args["easetype"], EaseType.easeInOutQuad))
			t = t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
		Value = from + (to - from) * t;
		if (t >= 1)
			enabled = false;
	}
}
