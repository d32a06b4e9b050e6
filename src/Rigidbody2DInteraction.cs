/*
 * Payload describing a 2D contact: collision or trigger, enter or exit, and the Collision2D or
 * other Collider2D involved.
 */
using UnityEngine;

namespace TORRIREX.Events
{
	public struct Rigidbody2DInteraction
	{
		public enum Interaction
		{
			enter,
			exit
		}

		public bool isCollision;

		public Collision2D collision;

		public Collider2D other;

		public Interaction interaction;
	}
}
