/*
 * Concrete serializable UnityEvent taking one string, used as a listener's response.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace TORRIREX.Events
{
	[Serializable]
	public class StringUnityEvent : UnityEvent<string>
	{
	}
}
