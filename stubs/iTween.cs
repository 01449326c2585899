// Stand-in for the iTween animation library: Hash, MoveTo and Stop, as GuideController calls them.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable _args;
	Vector3 _from;
	float _elapsed;
	bool _moving;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>Moves the object's local position to x and y over time seconds after delay, then sends oncomplete to oncompletetarget.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		target.AddComponent<iTween>()._args = args;
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.components.OfType<iTween>().ToList())
			DestroyImmediate(tween);
	}

	float Number(string key) { return _args.ContainsKey(key) ? Convert.ToSingle(_args[key]) : 0f; }

	void Update()
	{
		_elapsed += Time.deltaTime;
		float delay = Number("delay"), time = Number("time");
		if (_elapsed < delay) return;
		if (!_moving)
		{
			_moving = true;
			_from = transform.localPosition;
		}
		Vector3 to = new Vector3(_args.ContainsKey("x") ? Number("x") : _from.x, _args.ContainsKey("y") ? Number("y") : _from.y, _from.z);
		float t = time <= 0 ? 1 : Math.Min(1, (_elapsed - delay) / time);
		transform.localPosition = _from + (to - _from) * t;
		if (t < 1) return;
		DestroyImmediate(this);
		if (_args.ContainsKey("oncomplete"))
			((GameObject)_args["oncompletetarget"]).SendMessage((string)_args["oncomplete"]);
	}
}
