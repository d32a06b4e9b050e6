/*
 * Inspector entry for an event raised partway through an animator state. It is timed in seconds or
 * normalized, and can repeat on each loop or be forced on exit. triggered is an unsaved runtime
 * count of raises in the current visit.
 */
using System;
using UnityEngine;

namespace TORRIREX.Events
{
	[Serializable]
	public class SMBTimedAnimationEvent
	{
		public bool Mute;

		public AnimationGameEvent Event;

		public EventScope Scope;

		public TimeValue TimeValue;

		public float Time;

		[Range(0f, 1f)]
		public float NormalizedTime;

		public bool AlwaysTrigger;

		public bool RepeatOnLoop;

		public AnimationEventParameters Parameters;

		[NonSerialized]
		public float triggered;
	}
}
