// GameObject helpers: panel prefab loading, child clearing, UIInfo binding and click wiring.
using System;
using System.Reflection;
using UnityEngine;
using Client.UIScript;

public static class GameObjectExtend
{
	/// <summary>Loads the prefab at resPath and instantiates it as a child of parent, local transform reset.</summary>
	public static GameObject CreateLocalChildLoad(this GameObject parent, string resPath)
	{
		GameObject prefab = Resources.Load(resPath) as GameObject;
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		go.name = prefab.name;
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}

	public static void ClearAllChild(this GameObject go)
	{
		for (int i = go.transform.childCount - 1; i >= 0; i--)
		{
			UnityEngine.Object.Destroy(go.transform.GetChild(i).gameObject);
		}
	}

	/// <summary>Fills each public field of info (GameObject or UIItem) from the child named as the field, or at the path of its [AssignInChild].</summary>
	public static void AssignAssetsInChildren(this GameObject go, object info)
	{
		foreach (FieldInfo f in info.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			AssignInChildAttribute a = (AssignInChildAttribute)Attribute.GetCustomAttribute(f, typeof(AssignInChildAttribute));
			Transform t = GameUtility.UItool.FindDeepChild(go, a != null ? a.Path : f.Name);
			if (t == null)
			{
				continue;
			}
			if (f.FieldType == typeof(GameObject))
			{
				f.SetValue(info, t.gameObject);
			}
			else if (f.FieldType == typeof(UIItem))
			{
				f.SetValue(info, new UIItem(t.gameObject));
			}
		}
	}

	/// <summary>One click handler for all the children; the handler tells the buttons apart by name.</summary>
	public static void SetOnClickListener(this GameObject go, Action<GameObject> onClick)
	{
		for (int i = 0; i < go.transform.childCount; i++)
		{
			GameObject c = go.transform.GetChild(i).gameObject;
			UIEventListener.Get(c).onClick = btn => onClick(btn);
			c.SetOnClickListener(onClick);
		}
	}
}

[AttributeUsage(AttributeTargets.Field)]
public class AssignInChildAttribute : Attribute
{
	public readonly string Path;
	public AssignInChildAttribute(string path)
	{
		Path = path;
	}
}

public static class ResourcesMgr
{
	/// <summary>An empty child named name under parent.</summary>
	public static GameObject CreateEmptyGameObject(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go;
	}
}
