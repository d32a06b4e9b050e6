/*
 * Listener for 2D contact events. Its canTriggerEvent override accepts a payload only when both
 * the contact kind and the enter or exit phase match its settings. Accepted payloads are passed to
 * an inspector UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;

namespace TORRIREX.Events
{
	[AddComponentMenu("Game Events/Rigidbody2D Interaction/Rigidbody2D Interaction GameEvent Listener")]
	public class Rigidbody2DInteractionGameEventListener : GameEventListener<Rigidbody2DInteraction, Rigidbody2DInteractionGameEvent>
	{
		public Rigidbody2DInteractionUnityEvent EventResponse;

		/// <summary>
		/// Defaults to Collision, so trigger contacts are rejected until this is changed.
		/// </summary>
		public InteractionType allowedInteractionType = InteractionType.Collision;

		/// <summary>
		/// With no initializer this is Enter, the first enum value, so exit payloads pass only with
		/// Exit or EnterAndExit.
		/// </summary>
		public InteractionAction allowedInteractionAction;

		public override bool canTriggerEvent(Context context, Rigidbody2DInteraction payload)
		{
			// isCollision false counts as a trigger. For example, the Trigger setting with
			// isCollision true gives false, while TriggerAndCollision accepts either.
			bool typeAllowed = allowedInteractionType == InteractionType.TriggerAndCollision || (allowedInteractionType == InteractionType.Collision && payload.isCollision) || (allowedInteractionType == InteractionType.Trigger && !payload.isCollision);
			bool actionAllowed = allowedInteractionAction == InteractionAction.EnterAndExit || (allowedInteractionAction == InteractionAction.Enter && payload.interaction == Rigidbody2DInteraction.Interaction.enter) || (allowedInteractionAction == InteractionAction.Exit && payload.interaction == Rigidbody2DInteraction.Interaction.exit);
			// Both checks must pass; with the defaults Collision and Enter, only collision-enter
			// payloads get through.
			return typeAllowed && actionAllowed;
		}

		protected override void InvokeUnityEventResponse(Context context, Rigidbody2DInteraction payload)
		{
			if (EventResponse != null)
			{
				EventResponse.Invoke(payload);
			}
		}

		public enum InteractionAction
		{
			Enter,
			Exit,
			EnterAndExit
		}

		public enum InteractionType
		{
			Trigger,
			Collision,
			TriggerAndCollision
		}
	}
}
