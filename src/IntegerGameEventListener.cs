/*
 * Listener component for int events that passes each payload to an inspector UnityEvent, or does
 * nothing when none is assigned.
 */
using UnityEngine;
using UnityEngine.Events;

namespace TORRIREX.Events
{
	[AddComponentMenu("Game Events/Integer/Integer GameEvent Listener")]
	public class IntegerGameEventListener : GameEventListener<int, IntegerGameEvent>
	{
		public IntegerUnityEvent EventResponse;

		protected override void InvokeUnityEventResponse(Context context, int payload)
		{
			if (EventResponse != null)
			{
				EventResponse.Invoke(payload);
			}
		}
	}
}
