// Stand-in for the LeanTween asset: tweens of position and scale, run over time in the frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only two of LeanTween's ease types exist here, while the asset offers many more, such as its
/// quad, cubic and bounce curves.
/// </summary>
public enum LeanTweenType { linear, easeOutElastic }

public class LTDescr
{
	internal GameObject target;
	internal Func<Transform, Vector3> get;
	internal Action<Transform, Vector3> set;
	internal Vector3 from, to;
	internal int axis;
	internal float time, passed;
	internal LeanTweenType ease;

	/// <summary>
	/// Only setEase exists here, while the asset's LTDescr also has setters such as setDelay and
	/// setOnComplete.
	/// </summary>
	public LTDescr setEase(LeanTweenType pEase) { ease = pEase; return this; }

	/// <summary>Moves one axis (0, 1, 2) or, with -1, the whole vector toward its end; true when done.</summary>
	internal bool Step(float pDeltaTime)
	{
		passed += pDeltaTime;
		float t = time <= 0 ? 1 : Math.Min(passed / time, 1f);
		float e = ease == LeanTweenType.easeOutElastic && t < 1 ? (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * 2 * Math.PI / 3) + 1) : t;
		Vector3 tValue = from + (to - from) * e;
		Vector3 tCurrent = get(target.transform);
		if (axis == 0) tCurrent.x = tValue.x; else if (axis == 1) tCurrent.y = tValue.y; else if (axis == 2) tCurrent.z = tValue.z; else tCurrent = tValue;
		set(target.transform, tCurrent);
		return t >= 1;
	}
}

public class LeanTween : MonoBehaviour
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static LeanTween runner;

	void Update()
	{
		foreach (LTDescr tTween in tweens.ToArray())
			if (tTween.target == null || tTween.Step(Time.deltaTime)) tweens.Remove(tTween);
	}

	static LTDescr Add(GameObject pTarget, Func<Transform, Vector3> pGet, Action<Transform, Vector3> pSet, int pAxis, float pTo, Vector3 pToAll, float pTime)
	{
		if (runner == null)
		{
			runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
			DontDestroyOnLoad(runner);
		}
		Vector3 tFrom = pGet(pTarget.transform);
		Vector3 tTo = new Vector3(pAxis == 0 ? pTo : pToAll.x, pAxis == 1 ? pTo : pToAll.y, pAxis == 2 ? pTo : pToAll.z);
		LTDescr tTween = new LTDescr { target = pTarget, get = pGet, set = pSet, axis = pAxis, from = tFrom, to = tTo, time = pTime };
		tweens.Add(tTween);
		return tTween;
	}

	static Vector3 Position(Transform t) { return t.position; }
	static void Position(Transform t, Vector3 v) { t.position = v; }
	static Vector3 LocalPosition(Transform t) { return t.localPosition; }
	static void LocalPosition(Transform t, Vector3 v) { t.localPosition = v; }
	static Vector3 Scale(Transform t) { return t.localScale; }
	static void Scale(Transform t, Vector3 v) { t.localScale = v; }

	public static LTDescr move(GameObject pTarget, Vector3 pTo, float pTime) { return Add(pTarget, Position, Position, -1, 0, pTo, pTime); }
	public static LTDescr moveLocalX(GameObject pTarget, float pTo, float pTime) { return Add(pTarget, LocalPosition, LocalPosition, 0, pTo, Vector3.zero, pTime); }
	public static LTDescr moveLocalY(GameObject pTarget, float pTo, float pTime) { return Add(pTarget, LocalPosition, LocalPosition, 1, pTo, Vector3.zero, pTime); }
	public static LTDescr scale(GameObject pTarget, Vector3 pTo, float pTime) { return Add(pTarget, Scale, Scale, -1, 0, pTo, pTime); }
	public static LTDescr scaleX(GameObject pTarget, float pTo, float pTime) { return Add(pTarget, Scale, Scale, 0, pTo, Vector3.zero, pTime); }
	public static LTDescr scaleY(GameObject pTarget, float pTo, float pTime) { return Add(pTarget, Scale, Scale, 1, pTo, Vector3.zero, pTime); }

	public static void cancel(GameObject pTarget) { tweens.RemoveAll(t => t.target == pTarget); }
}
