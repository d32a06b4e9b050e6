/*
 * Concrete serializable UnityEvent taking one ScriptableObject, used as a listener's response.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace TORRIREX.Events
{
	[Serializable]
	public class ScriptableObjectUnityEvent : UnityEvent<ScriptableObject>
	{
	}
}
