using System.Collections.Generic;
using UnityEngine;

namespace com.dornetro.unityLibraries.LS
{
	public class GameObjectUtils
	{
		/// <summary>
		/// Every object under the parent, inactive ones too, by name. Where a name repeats, the
		/// first one found keeps it.
		/// </summary>
		public static Dictionary<string, GameObject> FindAllChildrenGameObject(GameObject parent)
		{
			Dictionary<string, GameObject> children = new Dictionary<string, GameObject>();
			AddChildren(parent.transform, children);
			return children;
		}

		static void AddChildren(Transform parent, Dictionary<string, GameObject> children)
		{
			for (int i = 0; i < parent.childCount; i++)
			{
				Transform child = parent.GetChild(i);
				children.TryAdd(child.name, child.gameObject);
				AddChildren(child, children);
			}
		}
	}
}
