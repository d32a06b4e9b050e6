/*
 * Concrete serializable UnityEvent taking one int, used as a listener's response.
 */
using System;
using UnityEngine.Events;

namespace TORRIREX.Events
{
	[Serializable]
	public class IntegerUnityEvent : UnityEvent<int>
	{
	}
}
