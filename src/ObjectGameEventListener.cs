/*
 * Listener component for UnityEngine.Object events that passes each payload to an inspector
 * UnityEvent, and skips the call when none is assigned.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace TORRIREX.Events
{
	[AddComponentMenu("Game Events/Object/Object GameEvent Listener")]
	public class ObjectGameEventListener : GameEventListener<UnityEngine.Object, ObjectGameEvent>
	{
		public ObjectUnityEvent EventResponse;

		protected override void InvokeUnityEventResponse(Context context, UnityEngine.Object payload)
		{
			if (EventResponse != null)
			{
				EventResponse.Invoke(payload);
			}
		}
	}
}
