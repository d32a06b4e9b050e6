/*
 * Creatable asset event with ScriptableObject payloads. It names ScriptableObjectGameEventListener
 * as the component to add, and has no one-argument Raise. Its cache is the static
 * MonoBehaviourCache of the matching listener type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TORRIREX.Events
{
	[Serializable]
	[CreateAssetMenu(fileName = "New ScriptableObject Event", menuName = "Game Events/ScriptableObject Event")]
	public class ScriptableObjectGameEvent : GameEvent<ScriptableObject>
	{
		protected override IEventListener<GameEvent<ScriptableObject>, ScriptableObject> addComponentTo(GameObject go)
		{
			return go.AddComponent<ScriptableObjectGameEventListener>();
		}

		public override Dictionary<int, List<IEventListener<GameEvent<ScriptableObject>, ScriptableObject>>> getComponentCache()
		{
			return GameEventListener<ScriptableObject, ScriptableObjectGameEvent>.MonoBehaviourCache;
		}
	}
}
