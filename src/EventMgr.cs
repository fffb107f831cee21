using System.Collections.Generic;

// The event hub and its helpers: Singleton<T>, the event names of EventID, and the callback delegates.
public delegate void Callback();
public delegate void ArgCallback(object arg);

public enum EventID
{
	QuitDiceGame
}

public static class Singleton<T> where T : class, new()
{
	static T instance;
	public static T Instance
	{
		get { return instance ?? (instance = new T()); }
	}
	public static bool HaveInstance()
	{
		return instance != null;
	}
}

/// <summary>
/// Listeners by event name: a socket message's MainID as text (Response hands each message to them with
/// eventData1 = the MessageStruct), or an EventID's name (SendEvent(EventID, data)).
/// </summary>
public class EventMgr
{
	readonly Dictionary<string, List<IEventListener>> listeners = new Dictionary<string, List<IEventListener>>();

	public void AddListener(IEventListener listener, string eventName)
	{
		List<IEventListener> list;
		if (!listeners.TryGetValue(eventName, out list))
		{
			listeners[eventName] = list = new List<IEventListener>();
		}
		if (!list.Contains(listener))
		{
			list.Add(listener);
		}
	}

	public void RemoveListener(IEventListener listener, string eventName)
	{
		List<IEventListener> list;
		if (listeners.TryGetValue(eventName, out list))
		{
			list.Remove(listener);
		}
	}

	public void SendEvent(EventID id, object eventData1)
	{
		SendEvent(id.ToString(), eventData1);
	}

	public void SendEvent(string eventName, object eventData1)
	{
		List<IEventListener> list;
		if (!listeners.TryGetValue(eventName, out list))
		{
			return;
		}
		foreach (IEventListener listener in list.ToArray())
		{
			if (list.Contains(listener))
			{
				listener.HandleEvent(eventName, eventData1);
			}
		}
	}
}
