/*
 * Binds GameEventTrigger to Rigidbody2DInteraction payloads and Rigidbody2DInteractionGameEvent,
 * and declares no members.
 */
using UnityEngine;

namespace TORRIREX.Events
{
	[AddComponentMenu("Game Events/Rigidbody2D Interaction/Rigidbody2D Interaction GameEvent Trigger")]
	public class Rigidbody2DInteractionGameEventTrigger : GameEventTrigger<Rigidbody2DInteraction, Rigidbody2DInteractionGameEvent>
	{
	}
}
