/*
 * Turns 2D physics contacts on this object's collider into raises of a
 * Rigidbody2DInteractionGameEvent. Each of the four callbacks sends a Rigidbody2DInteraction
 * saying enter or exit and whether it came from a collision or a trigger. A collision carries the
 * Collision2D and a trigger carries the other Collider2D; the unused field stays unset.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class Rigidbody2DInteractionRouter : MonoBehaviour
{
	/// <summary>
	/// With the default Parents scope, listeners on the anchor are tried first, then those on each
	/// ancestor, until one stops propagation.
	/// </summary>
	public TORRIREX.Events.EventScope Scope = TORRIREX.Events.EventScope.Parents;

	public TORRIREX.Events.Rigidbody2DInteractionGameEvent InteractionEvent;

	/// <summary>
	/// When set, the hierarchy walk starts from the other object instead of this one.
	/// </summary>
	public bool useOtherColliderAsAnchor;

	private void OnCollisionEnter2D(Collision2D other)
	{
		InteractionEvent.Raise(new TORRIREX.Events.Context()
		{
			scope = Scope,
			scopeAnchor = useOtherColliderAsAnchor ? other.gameObject : gameObject,
			sender = this
		}, new TORRIREX.Events.Rigidbody2DInteraction()
		{
			collision = other,
			isCollision = true,
			interaction = TORRIREX.Events.Rigidbody2DInteraction.Interaction.enter
		});
	}

	private void OnCollisionExit2D(Collision2D other)
	{
		InteractionEvent.Raise(new TORRIREX.Events.Context()
		{
			scope = Scope,
			scopeAnchor = useOtherColliderAsAnchor ? other.gameObject : gameObject,
			sender = this
		}, new TORRIREX.Events.Rigidbody2DInteraction()
		{
			collision = other,
			isCollision = true,
			interaction = TORRIREX.Events.Rigidbody2DInteraction.Interaction.exit
		});
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		InteractionEvent.Raise(new TORRIREX.Events.Context()
		{
			scope = Scope,
			scopeAnchor = useOtherColliderAsAnchor ? other.gameObject : gameObject,
			sender = this
		}, new TORRIREX.Events.Rigidbody2DInteraction()
		{
			other = other,
			isCollision = false,
			interaction = TORRIREX.Events.Rigidbody2DInteraction.Interaction.enter
		});
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		InteractionEvent.Raise(new TORRIREX.Events.Context()
		{
			scope = Scope,
			scopeAnchor = useOtherColliderAsAnchor ? other.gameObject : gameObject,
			sender = this
		}, new TORRIREX.Events.Rigidbody2DInteraction()
		{
			other = other,
			isCollision = false,
			interaction = TORRIREX.Events.Rigidbody2DInteraction.Interaction.exit
		});
	}
}
