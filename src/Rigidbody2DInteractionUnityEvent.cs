/*
 * Concrete serializable UnityEvent taking one Rigidbody2DInteraction, used as a listener's
 * response.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace TORRIREX.Events
{
	[Serializable]
	public class Rigidbody2DInteractionUnityEvent : UnityEvent<Rigidbody2DInteraction>
	{
	}
}
