// Stand-in for the iTween library: MoveTo with the keys and easings that the play-scene scripts
// use. The tween runs on the engine stand-in's scaled clock.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
	public enum EaseType { linear, easeOutElastic }

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	static readonly Dictionary<GameObject, Func<bool>> moves = new Dictionary<GameObject, Func<bool>>();

	/// <summary>
	/// After "delay" seconds, moves the object over "time" seconds to the given x, y and z (the
	/// parts left out stay), then sends "oncomplete" to "oncompletetarget", or to the object. A move
	/// that begins on the object ends the one already moving it.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		float delay = Number(args["delay"], 0), time = Number(args["time"], 1);
		bool local = args["islocal"] is bool && (bool)args["islocal"];
		EaseType ease = args["easetype"] is EaseType ? (EaseType)args["easetype"] : EaseType.linear;
		double begin = Engine.clock + delay;
		bool moving = false;
		Vector3 from = Vector3.zero, to = Vector3.zero;
		Func<bool> step = null;
		step = () =>
		{
			if (Engine.clock < begin)
				return false;
			if (moving && moves[target] != step)
				return true;
			if (!moving)
			{
				moving = true;
				moves[target] = step;
				from = local ? target.transform.localPosition : target.transform.position;
				to = new Vector3(Number(args["x"], from.x), Number(args["y"], from.y), Number(args["z"], from.z));
			}
			float done = time <= 0 ? 1 : Math.Min(1f, (float)((Engine.clock - begin) / time));
			Vector3 at = from + (to - from) * Ease(ease, done);
			if (local)
				target.transform.localPosition = at;
			else
				target.transform.position = at;
			if (done < 1)
				return false;
			if (args["oncomplete"] != null)
				((args["oncompletetarget"] as GameObject) ?? target).SendMessage((string)args["oncomplete"]);
			return true;
		};
		if (!step())
			Engine.tasks.Add(step);
	}

	static float Number(object value, float otherwise)
	{
		return value == null ? otherwise : Convert.ToSingle(value);
	}

	static float Ease(EaseType ease, float done)
	{
		if (ease == EaseType.linear || done == 0 || done == 1)
			return done;
		return (float)(Math.Pow(2, -10 * done) * Math.Sin((done * 10 - 0.75) * 2 * Math.PI / 3) + 1);
	}
}
