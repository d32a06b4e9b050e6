/*
 * Inspector entry for an event raised on a state change: the event, its scope, its parameters and
 * a mute switch.
 */
using System;
using UnityEngine;

namespace TORRIREX.Events
{
	[Serializable]
	public class SMBAnimationEvent
	{
		public bool Mute;

		public AnimationGameEvent Event;

		public EventScope Scope;

		public AnimationEventParameters Parameters;
	}
}
