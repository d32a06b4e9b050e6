/*
 * Creatable asset event with RendererVisibility payloads. It names
 * RendererVisibilityGameEventListener as the component to add, and it has no one-argument Raise,
 * so senders such as VisibilityEventRouter call the four-argument Raise. Its cache is the matching
 * listener type's static MonoBehaviourCache.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TORRIREX.Events
{
	[Serializable]
	[CreateAssetMenu(fileName = "New Renderer Visibility Event", menuName = "Game Events/Renderer Visibility Event")]
	public class RendererVisibilityGameEvent : GameEvent<RendererVisibility>
	{
		protected override IEventListener<GameEvent<RendererVisibility>, RendererVisibility> addComponentTo(GameObject go)
		{
			return go.AddComponent<RendererVisibilityGameEventListener>();
		}

		public override Dictionary<int, List<IEventListener<GameEvent<RendererVisibility>, RendererVisibility>>> getComponentCache()
		{
			return GameEventListener<RendererVisibility, RendererVisibilityGameEvent>.MonoBehaviourCache;
		}
	}
}
