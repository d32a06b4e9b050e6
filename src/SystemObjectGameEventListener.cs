/*
 * Listener component for System.Object events that passes each payload to an inspector UnityEvent,
 * and does nothing when none is assigned.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace TORRIREX.Events
{
	[AddComponentMenu("Game Events/Object/System Object GameEvent Listener")]
	public class SystemObjectGameEventListener : GameEventListener<object, SystemObjectGameEvent>
	{
		public SystemObjectUnityEvent EventResponse;

		protected override void InvokeUnityEventResponse(Context context, object payload)
		{
			if (EventResponse != null)
			{
				EventResponse.Invoke(payload);
			}
		}
	}
}
