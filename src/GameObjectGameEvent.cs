/*
 * Creatable asset event with a GameObject payload. It names GameObjectGameEventListener as the
 * component to add to a GameObject. Its one-argument Raise sends with global scope and null for
 * the other two arguments. Its component cache is the static MonoBehaviourCache of the matching
 * listener type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TORRIREX.Events
{
	[Serializable]
	[CreateAssetMenu(fileName = "New GameObject Event", menuName = "Game Events/GameObject Event")]
	public class GameObjectGameEvent : GameEvent<GameObject>
	{
		protected override IEventListener<GameEvent<GameObject>, GameObject> addComponentTo(GameObject go)
		{
			return go.AddComponent<GameObjectGameEventListener>();
		}

		public void Raise(GameObject data)
		{
			base.Raise(null, EventScope.Global, data, null);
		}

		public override Dictionary<int, List<IEventListener<GameEvent<GameObject>, GameObject>>> getComponentCache()
		{
			return GameEventListener<GameObject, GameObjectGameEvent>.MonoBehaviourCache;
		}
	}
}
