/*
 * Creatable asset event with a Void payload. It names VoidGameEventListener as the component to
 * add, and its cache is the static MonoBehaviourCache of the matching listener type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TORRIREX.Events
{
	[Serializable]
	[CreateAssetMenu(fileName = "New Void Event", menuName = "Game Events/Void Event")]
	public class VoidGameEvent : GameEvent<Void>
	{
		protected override IEventListener<GameEvent<Void>, Void> addComponentTo(GameObject go)
		{
			return go.AddComponent<VoidGameEventListener>();
		}

		public override Dictionary<int, List<IEventListener<GameEvent<Void>, Void>>> getComponentCache()
		{
			return GameEventListener<Void, VoidGameEvent>.MonoBehaviourCache;
		}
	}
}
