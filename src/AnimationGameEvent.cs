using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace TORRIREX.Events
{
	[Serializable]
	[CreateAssetMenu(fileName = "New Animation Event", menuName = "Game Events/Animation Event")]
	public class AnimationGameEvent : GameEvent<AnimationEvent>
	{
		/// <summary>
		/// Used by AddListener to create a listener of the matching type on a GameObject that lacks
		/// one.
		/// </summary>
		protected override IEventListener<GameEvent<AnimationEvent>, AnimationEvent> addComponentTo(GameObject go) => go.AddComponent<AnimationGameEventListener>();

		/// <summary>
		/// Each event type exposes its own listener type's static cache so scoped lookups find only
		/// listeners of that type.
		/// </summary>
		public override Dictionary<int, List<IEventListener<GameEvent<AnimationEvent>, AnimationEvent>>> getComponentCache() => GameEventListener<AnimationEvent, AnimationGameEvent>.MonoBehaviourCache;
	}

	[Serializable]
	public class AnimationUnityEvent : UnityEvent<AnimationEvent>
	{
	}

	//This class is an extension of the GameEventListener and it ties together the ScriptableObject implementation of our Game Event system
	//with a UnityEvent so that methods can be registered through the Inspector
	[AddComponentMenu("Game Events/Animation/Animation GameEvent Listener")]
	public class AnimationGameEventListener : GameEventListener<AnimationEvent, AnimationGameEvent>
	{
		[SerializeField]
		public AnimationUnityEvent EventResponse;

		/// <summary>
		/// Fires the inspector-wired responses after any script delegates.
		/// </summary>
		protected override void InvokeUnityEventResponse(Context context, AnimationEvent payload) => EventResponse?.Invoke(payload);
	}
}
