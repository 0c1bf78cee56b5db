// Stand-in for iTween (tweening library): real tweens over frames, each run by an iTween component added to its target; draws nothing.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Only six ease types, the "position" argument for moves and "x", "y" and "z" for scales are read
/// here, while iTween itself reads many more.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeInQuart, easeOutQuint, easeOutExpo, easeOutBounce }

	private Hashtable mArgs;
	private string mKind;
	private float mTime = 1f, mDelay, mElapsed;
	private bool mStarted, mLocal, mUnscaled;
	private EaseType mEase = EaseType.easeOutExpo;
	private Vector3 mFrom, mTo;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			h[args[i]] = args[i + 1];
		}
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value"); }

	/// <summary>Stops every tween running on the target; their oncomplete is not called.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>())
		{
			t.enabled = false;
			Destroy(t);
		}
	}

	private static void Launch(GameObject target, Hashtable args, string kind)
	{
		iTween t = target.AddComponent<iTween>();
		t.mArgs = args;
		t.mKind = kind;
		if (args.ContainsKey("time")) t.mTime = Convert.ToSingle(args["time"]);
		if (args.ContainsKey("delay")) t.mDelay = Convert.ToSingle(args["delay"]);
		if (args.ContainsKey("easetype")) t.mEase = (EaseType)args["easetype"];
		t.mLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		t.mUnscaled = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
	}

	void Update()
	{
		float dt = mUnscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		if (mDelay > 0f)
		{
			mDelay -= dt;
			return;
		}
		if (!mStarted)
		{
			mStarted = true;
			Begin();
			Callback("onstart", mFrom.x);
		}
		mElapsed += dt;
		float p = mTime > 0f ? Mathf.Clamp01(mElapsed / mTime) : 1f;
		float e = Ease(mEase, p);
		float v = mFrom.x + (mTo.x - mFrom.x) * e;
		Apply(e);
		Callback("onupdate", v);
		if (p >= 1f)
		{
			enabled = false;
			Destroy(this);
			Callback("oncomplete", v);
		}
	}

	/// <summary>Start and end values are taken when the tween starts, after its delay.</summary>
	private void Begin()
	{
		Transform tr = transform;
		if (mKind == "value")
		{
			mFrom.x = Convert.ToSingle(mArgs["from"]);
			mTo.x = Convert.ToSingle(mArgs["to"]);
		}
		else if (mKind == "move")
		{
			mFrom = mLocal ? tr.localPosition : tr.position;
			// Only a "position" argument sets the end point here; iTween's MoveTo also takes "x",
			// "y", "z" and "path", which this stub ignores.
			mTo = mArgs.ContainsKey("position") ? (Vector3)mArgs["position"] : mFrom;
		}
		else
		{
			// Only "x", "y" and "z" set the end scale; iTween's ScaleTo also takes a "scale"
			// Vector3, which this stub ignores.
			mFrom = tr.localScale;
			mTo = mFrom;
			if (mArgs.ContainsKey("x")) mTo.x = Convert.ToSingle(mArgs["x"]);
			if (mArgs.ContainsKey("y")) mTo.y = Convert.ToSingle(mArgs["y"]);
			if (mArgs.ContainsKey("z")) mTo.z = Convert.ToSingle(mArgs["z"]);
		}
	}

	private void Apply(float e)
	{
		Vector3 p = mFrom + (mTo - mFrom) * e;
		if (mKind == "move" && mLocal) transform.localPosition = p;
		else if (mKind == "move") transform.position = p;
		else if (mKind == "scale") transform.localScale = p;
	}

	/// <summary>A delegate gets the current value (when it takes one); a method name is sent to the target.</summary>
	private void Callback(string key, float v)
	{
		object cb = mArgs[key];
		Delegate d = cb as Delegate;
		if (d != null)
		{
			d.DynamicInvoke(d.Method.GetParameters().Length == 0 ? null : new object[] { v });
		}
		else if (cb is string)
		{
			gameObject.SendMessage((string)cb, v, SendMessageOptions.DontRequireReceiver);
		}
	}

	private static float Ease(EaseType ease, float p)
	{
		switch (ease)
		{
			case EaseType.easeInQuad: return p * p;
			case EaseType.easeInQuart: return p * p * p * p;
			case EaseType.easeOutQuint: return 1f - Mathf.Pow(1f - p, 5f);
			case EaseType.easeOutExpo: return p >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * p);
			case EaseType.easeOutBounce:
				if (p < 1f / 2.75f) return 7.5625f * p * p;
				if (p < 2f / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
				if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
				p -= 2.625f / 2.75f;
				return 7.5625f * p * p + 0.984375f;
			default: return p;
		}
	}
}
