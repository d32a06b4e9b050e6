using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace TORRIREX.Events
{
	[Serializable]
	[CreateAssetMenu(fileName = "New Boolean Event", menuName = "Game Events/Boolean Event")]
	public class BooleanGameEvent : GameEvent<bool>
	{
		protected override IEventListener<GameEvent<bool>, bool> addComponentTo(GameObject go) => go.AddComponent<BooleanGameEventListener>();

		/// <summary>
		/// Shortcut that reaches every registered listener, with no sender and no anchor.
		/// </summary>
		public void Raise(bool data) => Raise(null, EventScope.Global, data, null);

		/// <summary>
		/// Returns the cache keyed by GameObject instance id that holds the
		/// BooleanGameEventListener components.
		/// </summary>
		public override Dictionary<int, List<IEventListener<GameEvent<bool>, bool>>> getComponentCache() => GameEventListener<bool, BooleanGameEvent>.MonoBehaviourCache;
	}

	[Serializable]
	public class BooleanUnityEvent : UnityEvent<bool>
	{
	}

	//This class is an extension of the GameEventListener and it ties together the ScriptableObject implementation of our Game Event system
	//with a UnityEvent so that methods can be registered through the Inspector
	[AddComponentMenu("Game Events/Boolean/Boolean GameEvent Listener")]
	public class BooleanGameEventListener : GameEventListener<bool, BooleanGameEvent>
	{
		[SerializeField]
		public BooleanUnityEvent EventResponse;

		protected override void InvokeUnityEventResponse(Context context, bool payload) => EventResponse?.Invoke(payload);
	}
}
