/*
 * Listener component for Void events that passes each payload to an inspector UnityEvent, or does
 * nothing when none is assigned.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace TORRIREX.Events
{
	[AddComponentMenu("Game Events/Void/Void GameEvent Listener")]
	public class VoidGameEventListener : GameEventListener<Void, VoidGameEvent>
	{
		public VoidUnityEvent EventResponse;

		protected override void InvokeUnityEventResponse(Context context, Void payload)
		{
			if (EventResponse != null)
			{
				EventResponse.Invoke(payload);
			}
		}
	}
}
