/*
 * Concrete serializable UnityEvent taking one System.Object, used as a listener's response.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Object = System.Object;

namespace TORRIREX.Events
{
	[Serializable]
	public class SystemObjectUnityEvent : UnityEvent<Object>
	{
	}
}
