using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timers: a callback after a delay, or every interval a number of times, counted in the
/// player loop's time (LoopHost's Update). CancelAll drops every timer whose callback method has that name.
/// </summary>
public class TimerMgr
{
	class Timer
	{
		public float interval, left;
		public int repeat;
		public Delegate callback;
	}
	readonly List<Timer> timers = new List<Timer>();

	public void AddTimer(float seconds, Callback callback)
	{
		Add(seconds, callback, 1);
	}
	public void AddTimer(float seconds, ArgCallback callback)
	{
		Add(seconds, callback, 1);
	}
	// The last argument is not read.
	public void AddTimer(float interval, Callback callback, int repeat, int mode)
	{
		Add(interval, callback, repeat);
	}

	public void CancelAll(string callbackMethodName)
	{
		timers.RemoveAll(t => t.callback.Method.Name == callbackMethodName);
	}

	void Add(float seconds, Delegate callback, int repeat)
	{
		LoopHost.Ensure();
		timers.Add(new Timer { interval = seconds, left = seconds, repeat = repeat, callback = callback });
	}

	internal void Tick(float deltaTime)
	{
		foreach (Timer t in timers.ToArray())
		{
			if (!timers.Contains(t) || (t.left -= deltaTime) > 0)
			{
				continue;
			}
			t.left += t.interval;
			if (--t.repeat <= 0)
			{
				timers.Remove(t);
			}
			if (t.callback is Callback)
			{
				((Callback)t.callback)();
			}
			else
			{
				((ArgCallback)t.callback)(null);
			}
		}
	}
}

/// <summary>
/// A kept object made on first use that runs the timers and hands web-service replies to the main thread,
/// once a frame.
/// </summary>
public class LoopHost : MonoBehaviour
{
	static LoopHost host;
	static readonly Queue<Action> mainThread = new Queue<Action>();

	internal static void Ensure()
	{
		if (host != null)
		{
			return;
		}
		GameObject go = new GameObject("LoopHost");
		DontDestroyOnLoad(go);
		host = go.AddComponent<LoopHost>();
	}

	internal static void Post(Action action)
	{
		lock (mainThread)
		{
			mainThread.Enqueue(action);
		}
	}

	void Update()
	{
		if (Singleton<TimerMgr>.HaveInstance())
		{
			Singleton<TimerMgr>.Instance.Tick(Time.deltaTime);
		}
		Action action;
		while (true)
		{
			lock (mainThread)
			{
				if (mainThread.Count == 0)
				{
					break;
				}
				action = mainThread.Dequeue();
			}
			action();
		}
	}
}
