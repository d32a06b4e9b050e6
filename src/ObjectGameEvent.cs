/*
 * Creatable asset event whose payload is any UnityEngine.Object. It names ObjectGameEventListener
 * as the component to add. Its one-argument Raise sends with global scope and null for the
 * remaining arguments. Its component cache is the static MonoBehaviourCache of the listener type
 * closed over UnityEngine.Object and this class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TORRIREX.Events
{
	[Serializable]
	[CreateAssetMenu(fileName = "New Object Event", menuName = "Game Events/Object Event")]
	public class ObjectGameEvent : GameEvent<UnityEngine.Object>
	{
		protected override IEventListener<GameEvent<UnityEngine.Object>, UnityEngine.Object> addComponentTo(GameObject go)
		{
			return go.AddComponent<ObjectGameEventListener>();
		}

		public void Raise(UnityEngine.Object data)
		{
			Raise(null, EventScope.Global, data, null);
		}

		public override Dictionary<int, List<IEventListener<GameEvent<UnityEngine.Object>, UnityEngine.Object>>> getComponentCache()
		{
			return GameEventListener<UnityEngine.Object, ObjectGameEvent>.MonoBehaviourCache;
		}
	}
}
