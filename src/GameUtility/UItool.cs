// The UI look-up helper: a descendant by name or by "a/b" path, at any depth.
using UnityEngine;

namespace GameUtility
{
	public static class UItool
	{
		public static Transform FindDeepChild(GameObject root, string nameOrPath)
		{
			// Nothing found deep: Transform.Find gives what the engine gives for a missing path.
			return FindDeep(root.transform, nameOrPath.Split('/')) ?? root.transform.Find(nameOrPath);
		}

		public static T FindDeepChild<T>(GameObject root, string nameOrPath) where T : Component
		{
			Transform t = FindDeepChild(root, nameOrPath);
			return t == null ? null : t.GetComponent<T>();
		}

		// Depth first: the first descendant named path[0] under which path[1..] follows child by child.
		static Transform FindDeep(Transform t, string[] path)
		{
			for (int i = 0; i < t.childCount; i++)
			{
				Transform c = t.GetChild(i), r = c.name == path[0] ? c : null;
				for (int k = 1; k < path.Length && r != null; k++)
				{
					r = FindDirectChild(r, path[k]);
				}
				if (r != null || (r = FindDeep(c, path)) != null)
				{
					return r;
				}
			}
			return null;
		}

		static Transform FindDirectChild(Transform t, string name)
		{
			for (int i = 0; i < t.childCount; i++)
			{
				if (t.GetChild(i).name == name)
				{
					return t.GetChild(i);
				}
			}
			return null;
		}
	}
}
