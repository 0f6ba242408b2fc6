// Stand-in for the iTween animation library: each call adds an iTween component to the target that
// moves, scales or turns it over "time" seconds after "delay" on the engine clock (unscaled with
// "ignoretimescale"), eased, looped or ping-ponged, then sends "oncomplete" to "oncompletetarget"
// (the tweened object by default). A tween that starts stops any running tween of the same kind on
// that object.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutExpo, easeOutBounce, easeInOutBounce }
	public enum LoopType { none, loop, pingPong }

	enum Kind { Scale, Move, Rotate }

	static readonly List<iTween> running = new List<iTween>();

	Kind kind;
	bool local, fromGiven, dead, started, backwards;
	Vector3 from, to;
	Hashtable args;
	Vector3? lookAt;
	float time = 1f, delay, elapsed;
	bool unscaled;
	EaseType ease = EaseType.easeOutExpo;
	LoopType loop = LoopType.none;

	// Pairs of name and value; names are read without regard to case ("Time", "EaseType", ...).
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) table[(string)args[i]] = args[i + 1];
		return table;
	}

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, true); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false); }

	// Turns the object to face a world point over the given time.
	public static void LookTo(GameObject target, Vector3 looktarget, float time)
	{
		Transform t = target.transform;
		Quaternion before = t.rotation;
		t.LookAt(looktarget);
		Vector3 facing = t.eulerAngles;
		t.rotation = before;
		iTween tween = Launch(target, Hash("time", time), Kind.Rotate, false);
		tween.lookAt = facing;
	}

	static iTween Launch(GameObject target, Hashtable args, Kind kind, bool fromGiven)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.fromGiven = fromGiven;
		if (args.Contains("time")) tween.time = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) tween.delay = Convert.ToSingle(args["delay"]);
		if (args.Contains("islocal")) tween.local = Convert.ToBoolean(args["islocal"]);
		if (args.Contains("ignoretimescale")) tween.unscaled = Convert.ToBoolean(args["ignoretimescale"]);
		if (args.Contains("easetype")) tween.ease = (EaseType)Enum.Parse(typeof(EaseType), args["easetype"].ToString(), true);
		if (args.Contains("looptype")) tween.loop = (LoopType)Enum.Parse(typeof(LoopType), args["looptype"].ToString(), true);
		if (fromGiven)
		{
			// The given values are where it starts, at once; it goes back to where it is now.
			tween.to = tween.Read();
			tween.from = tween.Given(tween.to);
			tween.Write(tween.from);
		}
		return tween;
	}

	// The current value, with the x, y, z the caller gave put over it.
	Vector3 Given(Vector3 current)
	{
		if (args.Contains("x")) current.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) current.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) current.z = Convert.ToSingle(args["z"]);
		return current;
	}

	Vector3 Read()
	{
		switch (kind)
		{
			case Kind.Scale: return transform.localScale;
			case Kind.Move: return local ? transform.localPosition : transform.position;
			default: return local ? transform.localEulerAngles : transform.eulerAngles;
		}
	}

	void Write(Vector3 value)
	{
		switch (kind)
		{
			case Kind.Scale: transform.localScale = value; break;
			case Kind.Move: if (local) transform.localPosition = value; else transform.position = value; break;
			default: if (local) transform.localEulerAngles = value; else transform.eulerAngles = value; break;
		}
	}

	void Begin()
	{
		started = true;
		running.RemoveAll(t => !t || t.dead);
		foreach (iTween other in running)
		{
			if (other.gameObject == gameObject && other.kind == kind) other.Finish();
		}
		running.RemoveAll(t => t.dead);
		running.Add(this);
		if (fromGiven) return;
		from = Read();
		to = lookAt.HasValue ? lookAt.Value : Given(from);
		if (kind == Kind.Rotate)
		{
			// Turn each axis the short way round.
			to = new Vector3(from.x + ShortAngle(from.x, to.x), from.y + ShortAngle(from.y, to.y), from.z + ShortAngle(from.z, to.z));
		}
	}

	static float ShortAngle(float a, float b)
	{
		float d = (b - a) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return d;
	}

	void Update()
	{
		if (dead) return;
		float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0f)
		{
			delay -= dt;
			if (delay > 0f) return;
			dt = -delay;
		}
		if (!started) Begin();
		elapsed += dt;
		float t = time > 0f ? Math.Min(elapsed / time, 1f) : 1f;
		float e = Ease(backwards ? 1f - t : t);
		Write(from + (to - from) * e);
		if (t < 1f) return;
		if (loop == LoopType.none)
		{
			Finish();
			SendComplete();
			return;
		}
		elapsed = 0f;
		if (loop == LoopType.pingPong) backwards = !backwards;
	}

	void Finish()
	{
		dead = true;
		Destroy(this);
	}

	void SendComplete()
	{
		if (!args.Contains("oncomplete")) return;
		GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
		string method = (string)args["oncomplete"];
		if (args.Contains("oncompleteparams")) target.SendMessage(method, args["oncompleteparams"]);
		else target.SendMessage(method);
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case EaseType.linear: return t;
			case EaseType.easeOutBounce: return BounceOut(t);
			case EaseType.easeInOutBounce: return t < 0.5f ? (1f - BounceOut(1f - 2f * t)) / 2f : (1f + BounceOut(2f * t - 1f)) / 2f;
			default: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
		}
	}

	// Falls to 1 and bounces three times, each bounce lower.
	static float BounceOut(float t)
	{
		const float k = 7.5625f, d = 2.75f;
		if (t < 1f / d) return k * t * t;
		if (t < 2f / d) { t -= 1.5f / d; return k * t * t + 0.75f; }
		if (t < 2.5f / d) { t -= 2.25f / d; return k * t * t + 0.9375f; }
		t -= 2.625f / d;
		return k * t * t + 0.984375f;
	}
}
