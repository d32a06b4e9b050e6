/*
 * Listener component for string events that passes each payload to an inspector UnityEvent, and
 * skips the call when none is assigned.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace TORRIREX.Events
{
	[AddComponentMenu("Game Events/String/String GameEvent Listener")]
	public class StringGameEventListener : GameEventListener<string, StringGameEvent>
	{
		public StringUnityEvent EventResponse;

		protected override void InvokeUnityEventResponse(Context context, string payload)
		{
			if (EventResponse != null)
			{
				EventResponse.Invoke(payload);
			}
		}
	}
}
