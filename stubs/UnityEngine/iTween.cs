// Stand-in for iTween: Hash, and ValueTo going from "from" to "to" over "time" in scaled time,
// sending "onupdate" with the value to the target object every frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	float from, to, time, elapsed;
	string onupdate;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = Convert.ToSingle(args["from"]);
		tween.to = Convert.ToSingle(args["to"]);
		tween.time = Convert.ToSingle(args["time"]);
		tween.onupdate = (string)args["onupdate"];
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float k = time > 0 ? Math.Min(1, elapsed / time) : 1;
		gameObject.SendMessage(onupdate, from + (to - from) * k);
		if (k >= 1)
			gameObject.components.Remove(this);
	}
}
