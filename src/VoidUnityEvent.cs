/*
 * Concrete serializable UnityEvent taking one Void, used as a listener's response.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace TORRIREX.Events
{
	[Serializable]
	public class VoidUnityEvent : UnityEvent<Void>
	{
	}
}
