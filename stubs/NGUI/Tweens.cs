// Replacement for NGUI: the tweens, advanced by the player loop (their Update), raising onFinished when done.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public static UITweener current;
	public float duration = 1f, delay;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	bool mStarted;
	float mStartTime, mFactor, mDirection = 1f;

	float amountPerDelta { get { return (duration > 0f ? 1f / duration : 1000f) * mDirection; } }

	protected virtual void Start () { Update(); }
	void OnDisable () { mStarted = false; }

	void Update ()
	{
		if (!mStarted) { mStarted = true; mStartTime = Time.time + delay; }
		if (Time.time < mStartTime) return;
		mFactor += amountPerDelta * Time.deltaTime;
		if (duration == 0f || mFactor > 1f || mFactor < 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			OnUpdate(mFactor, true);
			enabled = false;
			if (current == null)
			{
				current = this;
				// One-shot delegates go; the others stay for the next run.
				List<EventDelegate> done = onFinished;
				onFinished = new List<EventDelegate>();
				EventDelegate.Execute(done);
				foreach (EventDelegate d in done) if (!onFinished.Contains(d)) onFinished.Add(d);
				current = null;
			}
		}
		else OnUpdate(mFactor, false);
	}

	public void AddOnFinished (EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }
	public void PlayForward () { Play(true); }
	public void Play (bool forward) { mDirection = forward ? 1f : -1f; enabled = true; Update(); }
	public void ResetToBeginning () { mStarted = false; mFactor = mDirection < 0f ? 1f : 0f; OnUpdate(mFactor, false); }
	protected abstract void OnUpdate (float factor, bool isFinished);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	// A new tween with nothing set starts at the current position, as the editor sets it.
	void Awake () { if (from == Vector3.zero && to == Vector3.zero) from = to = transform.localPosition; }
	protected override void OnUpdate (float f, bool done) { transform.localPosition = from * (1f - f) + to * f; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate (float f, bool done) { transform.localScale = from * (1f - f) + to * f; }
}
