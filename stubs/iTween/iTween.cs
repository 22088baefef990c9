// Stand-in for the iTween plugin: MoveTo lands at once, local or world.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>
	/// Only the x, y, z and islocal keys are read in this stub. A position or time key is ignored,
	/// while iTween accepts a position and tweens over time.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		bool local = args.ContainsKey("islocal") && (bool)args["islocal"];
		Vector3 p = local ? target.transform.localPosition : target.transform.position;
		p.Set(Axis(args, "x", p.x), Axis(args, "y", p.y), Axis(args, "z", p.z));
		if (local) target.transform.localPosition = p;
		else target.transform.position = p;
	}

	private static float Axis(Hashtable args, string key, float current)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current;
	}
}
