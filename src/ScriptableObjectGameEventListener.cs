/*
 * Listener component for ScriptableObject events that passes each payload to an inspector-assigned
 * UnityEvent, and does nothing when none is assigned.
 */
using UnityEngine;
using UnityEngine.Events;

namespace TORRIREX.Events
{
	[AddComponentMenu("Game Events/ScriptableObject/ScriptableObject GameEvent Listener")]
	public class ScriptableObjectGameEventListener : GameEventListener<ScriptableObject, ScriptableObjectGameEvent>
	{
		public ScriptableObjectUnityEvent EventResponse;

		protected override void InvokeUnityEventResponse(Context context, ScriptableObject payload)
		{
			if (EventResponse != null)
			{
				EventResponse.Invoke(payload);
			}
		}
	}
}
