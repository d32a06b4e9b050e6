using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace TORRIREX.Events
{
	[Serializable]
	[CreateAssetMenu(fileName = "New Float Event", menuName = "Game Events/Float Event")]
	public class FloatGameEvent : GameEvent<float>
	{
		protected override IEventListener<GameEvent<float>, float> addComponentTo(GameObject go) => go.AddComponent<FloatGameEventListener>();

		/// <summary>
		/// Global raise with no sender; scoped raises need a sender or an anchor.
		/// </summary>
		public void Raise(float data) => Raise(null, EventScope.Global, data, null);

		/// <summary>
		/// Returns the cache keyed by GameObject instance id that holds the FloatGameEventListener
		/// components.
		/// </summary>
		public override Dictionary<int, List<IEventListener<GameEvent<float>, float>>> getComponentCache() => GameEventListener<float, FloatGameEvent>.MonoBehaviourCache;

	}


	[Serializable]
	public class FloatUnityEvent : UnityEvent<float>
	{
	}

	//This class is an extension of the GameEventListener and it ties together the ScriptableObject implementation of our Game Event system
	//with a UnityEvent so that methods can be registered through the Inspector
	[AddComponentMenu("Game Events/Float/Float GameEvent Listener")]
	public class FloatGameEventListener : GameEventListener<float, FloatGameEvent>
	{
		[SerializeField]
		public FloatUnityEvent EventResponse;

		protected override void InvokeUnityEventResponse(Context context, float payload) => EventResponse?.Invoke(payload);
	}
}
