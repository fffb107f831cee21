// The view base (of Client.UIScript.UIPanel) and its event listener interface.
using UnityEngine;

public interface IEventListener
{
	bool HandleEvent(string eventName, object eventData1 = null, object eventData2 = null, object eventData3 = null);
}

public abstract class IView : IEventListener
{
	public GameObject View;
	public string UIPath;

	protected virtual void Start()
	{
		RegisterListen();
	}

	public virtual void Show()
	{
		View.SetActive(true);
	}

	public virtual void Hide()
	{
		// A panel destroyed by its window's close (e.g. from its own button's callback) has nothing left to hide.
		if (View != null) View.SetActive(false);
	}

	public virtual void Destroy()
	{
		RemoveListen();
		Object.Destroy(View);
		View = null;
	}

	protected virtual void RegisterListen() { }

	protected virtual void RemoveListen() { }

	public virtual bool HandleEvent(string eventName, object eventData1 = null, object eventData2 = null, object eventData3 = null)
	{
		return false;
	}
}
