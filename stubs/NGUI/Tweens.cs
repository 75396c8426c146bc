// Replaces the NGUI tweens the game calls (alpha, scale, position), written from the game's calls.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tween that jumps to its end: PlayForward/PlayReverse enable it, and its next Update applies
/// the end value (to, or from when reversed), disables it and runs onFinished once with
/// UITweener.current set to it. An enabled tween that was never played does nothing.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public static UITweener current;
	public float tweenFactor;
	public List<Action> onFinished = new List<Action>();
	bool mForward = true;
	bool mPending;

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void Play(bool forward)
	{
		mForward = forward;
		mPending = true;
		enabled = true;
	}

	/// <summary>Puts the tween back at its start (from) without running callbacks.</summary>
	public void ResetToBeginning()
	{
		tweenFactor = mForward ? 0f : 1f;
		Sample(tweenFactor);
	}

	public void AddOnFinished(Action callback)
	{
		if (callback != null) onFinished.Add(callback);
	}

	void Update()
	{
		if (!mPending) return;
		mPending = false;
		tweenFactor = mForward ? 1f : 0f;
		Sample(tweenFactor);
		enabled = false;
		UITweener prev = current;
		current = this;
		try
		{
			foreach (Action a in onFinished.ToArray()) a();
		}
		finally
		{
			current = prev;
		}
	}

	/// <summary>Applies the value at factor 0 (from) or 1 (to).</summary>
	protected abstract void Sample(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	float mValue = 1f;

	/// <summary>The alpha of the UIRect (widget) on this object, if there is one.</summary>
	public float value
	{
		get
		{
			UIRect r = GetComponent<UIRect>();
			return r != null ? r.alpha : mValue;
		}
		set
		{
			mValue = value;
			UIRect r = GetComponent<UIRect>();
			if (r != null) r.alpha = value;
		}
	}

	protected override void Sample(float factor)
	{
		value = from + (to - from) * factor;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = new Vector3(1f, 1f, 1f);
	public Vector3 to = new Vector3(1f, 1f, 1f);

	public Vector3 value
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void Sample(float factor)
	{
		value = factor >= 1f ? to : from;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void Sample(float factor)
	{
		value = factor >= 1f ? to : from;
	}
}
