/*
 * Holds inspector-set string, float, int and object values and copies them into a new Unity
 * AnimationEvent stamped with a time chosen by the caller.
 */
using System;
using UnityEngine;

namespace TORRIREX.Events
{
	[Serializable]
	public struct AnimationEventParameters
	{
		public string m_string;

		public float m_float;

		public int m_int;

		public UnityEngine.Object m_objectReference;

		[HideInInspector]
		public float time;

		/// <summary>
		/// The time argument sets the event's time; the hidden time field is not read here.
		/// </summary>
		public AnimationEvent getAnimEventData(float time)
		{
			return new AnimationEvent
			{
				time = time,
				floatParameter = m_float,
				objectReferenceParameter = m_objectReference,
				stringParameter = m_string,
				intParameter = m_int
			};
		}
	}
}
