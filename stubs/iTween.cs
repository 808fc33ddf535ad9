//-- Stand-in for iTween (the tweening library): moves, scales and fades an object on the engine's clock, with a linear ease.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	string kind;
	Hashtable args;
	float begin;
	bool running;
	Vector3 from;

	public static Hashtable Hash (params object[] args) {
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}
	public static void MoveTo (GameObject target, Hashtable args) { Add(target, "move", args); }
	public static void ScaleTo (GameObject target, Hashtable args) { Add(target, "scale", args); }
	//-- The alpha of the object's GUITexture
	public static void FadeTo (GameObject target, Hashtable args) { Add(target, "fade", args); }

	static void Add (GameObject target, string kind, Hashtable args) {
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.begin = Time.time;
	}

	float Get (string key, float value) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : value; }

	Vector3 Value {
		get { return kind == "move" ? transform.position : kind == "scale" ? transform.localScale : new Vector3(GetComponent<GUITexture>().color.a, 0, 0); }
		set {
			if (kind == "move") transform.position = value;
			else if (kind == "scale") transform.localScale = value;
			else { var g = GetComponent<GUITexture>(); var c = g.color; c.a = value.x; g.color = c; }
		}
	}

	void Update () {
		float t = Time.time - begin - Get("delay", 0);
		if (t < 0) return;
		if (!running) {
			//-- A new tween stops a running one of its kind on the object
			foreach (var other in gameObject.components.OfType<iTween>()) if (other != this && other.running && other.kind == kind) Destroy(other);
			running = true;
			from = Value;
		}
		Vector3 to = kind == "fade" ? new Vector3(Get("alpha", from.x), 0, 0) : new Vector3(Get("x", from.x), Get("y", from.y), Get("z", from.z));
		float k = Mathf.Lerp(0, 1, t / Get("time", 1));
		Value = from + (to - from) * k;
		if (k >= 1) Destroy(this);
	}
}
