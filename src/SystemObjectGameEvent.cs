/*
 * Creatable asset event whose payload is any System.Object. It adds SystemObjectGameEventListener
 * components, and its one-argument Raise uses global scope with null for the other arguments. Its
 * cache is the static MonoBehaviourCache of the listener type closed over object and this class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TORRIREX.Events
{
	[Serializable]
	[CreateAssetMenu(fileName = "New System Object Event", menuName = "Game Events/System Object Event")]
	public class SystemObjectGameEvent : GameEvent<object>
	{
		protected override IEventListener<GameEvent<object>, object> addComponentTo(GameObject go)
		{
			return go.AddComponent<SystemObjectGameEventListener>();
		}

		public void Raise(object data)
		{
			Raise(null, EventScope.Global, data, null);
		}

		public override Dictionary<int, List<IEventListener<GameEvent<object>, object>>> getComponentCache()
		{
			return GameEventListener<object, SystemObjectGameEvent>.MonoBehaviourCache;
		}
	}
}
