using System;
using UnityEngine;

namespace com.dornetro.unityLibraries.LS
{
	/// <summary>
	/// The tap handler of an object: NGUI sends OnClick to the object a finger taps.
	/// </summary>
	public class ClickEvent : MonoBehaviour
	{
		Action onClick;

		/// <summary>Sets the object's handler, replacing any handler it had.</summary>
		public static void SetOnClickEvent(GameObject target, Action handler,
		                                   UIButtonMessage.Trigger trigger = UIButtonMessage.Trigger.OnClick)
		{
			target.GetComponent<ClickEvent>().onClick = handler;
		}

		public static void SetOnClickEvent(Transform target, Action handler,
		                                   UIButtonMessage.Trigger trigger = UIButtonMessage.Trigger.OnClick)
		{
			SetOnClickEvent(target.gameObject, handler, trigger);
		}

		void OnClick()
		{
			if (onClick != null)
			{
				onClick();
			}
		}
	}
}
