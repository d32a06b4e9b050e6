/*
 * Listener component for GameObject events that passes each payload to an inspector-assigned
 * UnityEvent, and does nothing when none is assigned.
 */
using UnityEngine;
using UnityEngine.Events;

namespace TORRIREX.Events
{
	[AddComponentMenu("Game Events/GameObject/GameObject GameEvent Listener")]
	public class GameObjectGameEventListener : GameEventListener<GameObject, GameObjectGameEvent>
	{
		public GameObjectUnityEvent EventResponse;

		protected override void InvokeUnityEventResponse(Context context, GameObject payload)
		{
			if (EventResponse != null)
			{
				EventResponse.Invoke(payload);
			}
		}
	}
}
