// Stand-in for the LeanTween tween plug-in (not served by any registry): moves and scales that run
// each frame, eased by the sine curve, end on their target and then call their action.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { easeInSine, easeOutSine }

public class LTDescr {
	internal GameObject target;
	internal bool scaling, keepZ, begun;
	internal Vector3 from, to;
	internal float time, elapsed;
	internal LeanTweenType ease;
	internal Action onComplete;
	public float delay;

	public LTDescr setEase(LeanTweenType type){
		ease = type;
		return this;
	}

	public LTDescr setOnComplete(Action action){
		onComplete = action;
		return this;
	}

	Vector3 value {
		get { return scaling ? target.transform.localScale : target.transform.position; }
		set {
			if(scaling){
				target.transform.localScale = value;
			}
			else {
				target.transform.position = value;
			}
		}
	}

	// one frame; true when the tween has ended
	internal bool Step(){
		if(target == null){
			return true;
		}
		if(delay > 0f){
			delay -= Time.deltaTime;
			return false;
		}
		if(!begun){
			begun = true;
			from = value;
			if(keepZ){
				to.z = from.z;
			}
		}
		elapsed += Time.deltaTime;
		float k = Math.Min(1f, elapsed / time);
		// Only the two sine eases exist here; LeanTween offers many more.
		float eased = ease == LeanTweenType.easeInSine ? 1f - (float)Math.Cos(k * Math.PI / 2) : (float)Math.Sin(k * Math.PI / 2);
		value = k < 1f ? from + (to - from) * eased : to;
		if(k < 1f){
			return false;
		}
		onComplete?.Invoke();
		return true;
	}
}

public static class LeanTween {
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	// a Vector2 keeps the object's z
	public static LTDescr move(GameObject target, Vector2 to, float time){
		return Add(new LTDescr { target = target, to = to, time = time, keepZ = true });
	}

	public static LTDescr move(GameObject target, Vector3 to, float time){
		return Add(new LTDescr { target = target, to = to, time = time });
	}

	public static LTDescr scale(GameObject target, Vector3 to, float time){
		return Add(new LTDescr { target = target, to = to, time = time, scaling = true });
	}

	static LTDescr Add(LTDescr tween){
		tweens.Add(tween);
		return tween;
	}

	internal static void Update(){
		foreach(LTDescr tween in tweens.ToArray()){
			if(tween.Step()){
				tweens.Remove(tween);
			}
		}
	}
}
