/*
 * Listener component for renderer visibility events that passes each RendererVisibility payload to
 * an inspector UnityEvent, and does nothing when none is assigned.
 */
using UnityEngine;
using UnityEngine.Events;

namespace TORRIREX.Events
{
	[AddComponentMenu("Game Events/Renderer Visibility/Renderer Visibility GameEvent Listener")]
	public class RendererVisibilityGameEventListener : GameEventListener<RendererVisibility, RendererVisibilityGameEvent>
	{
		public RendererVisibilityUnityEvent EventResponse;

		protected override void InvokeUnityEventResponse(Context context, RendererVisibility payload)
		{
			if (EventResponse != null)
			{
				EventResponse.Invoke(payload);
			}
		}
	}
}
