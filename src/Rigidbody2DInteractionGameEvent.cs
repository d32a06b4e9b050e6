/*
 * Creatable asset event with Rigidbody2DInteraction payloads. It names
 * Rigidbody2DInteractionGameEventListener as the component to add, and it offers no one-argument
 * Raise, so senders call the four-argument Raise. Its component cache is the static
 * MonoBehaviourCache of the listener type closed over Rigidbody2DInteraction and this class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TORRIREX.Events
{
	[Serializable]
	[CreateAssetMenu(fileName = "New Rigidbody2D Interaction Event", menuName = "Game Events/Rigidbody2D Interaction Event")]
	public class Rigidbody2DInteractionGameEvent : GameEvent<Rigidbody2DInteraction>
	{
		protected override IEventListener<GameEvent<Rigidbody2DInteraction>, Rigidbody2DInteraction> addComponentTo(GameObject go)
		{
			return go.AddComponent<Rigidbody2DInteractionGameEventListener>();
		}

		public override Dictionary<int, List<IEventListener<GameEvent<Rigidbody2DInteraction>, Rigidbody2DInteraction>>> getComponentCache()
		{
			return GameEventListener<Rigidbody2DInteraction, Rigidbody2DInteractionGameEvent>.MonoBehaviourCache;
		}
	}
}
