/*
 * Creatable asset event with an int payload. It adds IntegerGameEventListener components, and its
 * one-argument Raise uses global scope with null for the other arguments. Its cache is the
 * matching listener type's static MonoBehaviourCache.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TORRIREX.Events
{
	[Serializable]
	[CreateAssetMenu(fileName = "New Integer Event", menuName = "Game Events/Integer Event")]
	public class IntegerGameEvent : GameEvent<int>
	{
		protected override IEventListener<GameEvent<int>, int> addComponentTo(GameObject go)
		{
			return go.AddComponent<IntegerGameEventListener>();
		}

		public void Raise(int data)
		{
			Raise(null, EventScope.Global, data, null);
		}

		public override Dictionary<int, List<IEventListener<GameEvent<int>, int>>> getComponentCache()
		{
			return GameEventListener<int, IntegerGameEvent>.MonoBehaviourCache;
		}
	}
}
