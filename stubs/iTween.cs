/*
 * A small working replacement for the iTween tween library, written from the game's calls alone.
 * Each tween is an iTween component added to the tweened object, so it goes with that object on a
 * scene load. Tweens are linear; each honours "delay", "time" (1 s when absent), "name",
 * "oncomplete", "oncompletetarget" (the tweened object when absent) and "oncompleteparams".
 */
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType { linear }

	enum Kind { Value, Move, Audio, Fade }

	Kind kind;
	Hashtable args;
	string tweenName;
	int frames;
	float delay, duration, from, to;
	Vector3 start, end;
	bool running;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Value, args);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Move, args);
	}

	public static void AudioTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Audio, args);
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Fade, args);
	}

	public static void Stop(GameObject target)
	{
		Drop(tween => tween.gameObject == target);
	}

	public static void StopByName(string name)
	{
		Drop(tween => tween.tweenName == name);
	}

	static void Drop(Predicate<iTween> which)
	{
		foreach (MonoBehaviour script in Engine.scripts.ToArray()) {
			if (script is iTween tween && which(tween)) {
				Destroy(tween);
			}
		}
	}

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.tweenName = args["name"] as string;
		tween.delay = Number(args, "delay", 0);
		tween.duration = Number(args, "time", 1);
	}

	static float Number(Hashtable args, string key, float absent)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : absent;
	}

	void Update()
	{
		float elapsed = ++frames * Time.deltaTime;
		if (elapsed < delay) {
			return;
		}
		if (!running) {
			running = true;
			Begin();
		}
		float done = duration > 0 ? Mathf.Clamp01((elapsed - delay) / duration) : 1;
		Apply(done);
		if (done >= 1) {
			Destroy(this);
			GameObject target = (args["oncompletetarget"] as GameObject) ?? gameObject;
			if (args["oncomplete"] is string message) {
				target.SendMessage(message, args["oncompleteparams"]);
			}
		}
	}

	void Begin()
	{
		switch (kind) {
		case Kind.Value:
			from = Number(args, "from", 0);
			to = Number(args, "to", 0);
			break;
		case Kind.Move:
			start = transform.position;
			end = args.ContainsKey("position") ? (Vector3)args["position"] : start;
			if (args.ContainsKey("speed")) {
				duration = Vector3.Distance(start, end) / Number(args, "speed", 1);
			}
			break;
		case Kind.Audio:
			// Only volume is tweened here. iTween's AudioTo also tweens a "pitch" entry, which
			// this stub ignores.
			from = GetComponent<AudioSource>().volume;
			to = Number(args, "volume", from);
			break;
		case Kind.Fade:
			from = GetComponent<SpriteRenderer>()?.color.a ?? 1;
			to = Number(args, "alpha", from);
			break;
		}
	}

	void Apply(float done)
	{
		switch (kind) {
		case Kind.Value:
			// The message always goes to the tweened object. iTween sends it to an
			// "onupdatetarget" entry when one is given; this stub ignores that entry.
			if (args["onupdate"] is string message) {
				gameObject.SendMessage(message, Mathf.Lerp(from, to, done));
			}
			break;
		case Kind.Move:
			// Only a "position" entry moves anything. iTween's MoveTo also reads "x", "y", "z" and
			// "path", which this stub ignores.
			if (args.ContainsKey("position")) {
				transform.position = Vector3.Lerp(start, end, done);
			}
			break;
		case Kind.Audio:
			GetComponent<AudioSource>().volume = Mathf.Lerp(from, to, done);
			break;
		case Kind.Fade:
			SpriteRenderer sprite = GetComponent<SpriteRenderer>();
			if (sprite != null && args.ContainsKey("alpha")) {
				Color c = sprite.color;
				sprite.color = new Color(c.r, c.g, c.b, Mathf.Lerp(from, to, done));
			}
			break;
		}
	}
}
