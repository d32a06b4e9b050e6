/*
 * Concrete serializable UnityEvent taking one UnityEngine.Object, used as a listener's response.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace TORRIREX.Events
{
	[Serializable]
	public class ObjectUnityEvent : UnityEvent<Object>
	{
	}
}
