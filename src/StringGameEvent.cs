/*
 * Creatable asset event with string payloads. It names StringGameEventListener as the component to
 * add, and it has no one-argument Raise. Its cache is the matching listener type's static
 * MonoBehaviourCache.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TORRIREX.Events
{
	[Serializable]
	[CreateAssetMenu(fileName = "New String Event", menuName = "Game Events/String Event")]
	public class StringGameEvent : GameEvent<string>
	{
		protected override IEventListener<GameEvent<string>, string> addComponentTo(GameObject go)
		{
			return go.AddComponent<StringGameEventListener>();
		}

		public override Dictionary<int, List<IEventListener<GameEvent<string>, string>>> getComponentCache()
		{
			return GameEventListener<string, StringGameEvent>.MonoBehaviourCache;
		}
	}
}
