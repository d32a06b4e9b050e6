/*
 * Binds GameEventTrigger to RendererVisibility payloads and RendererVisibilityGameEvent, and adds
 * no members of its own.
 */
using Unity;
using UnityEngine;

namespace TORRIREX.Events
{
	[AddComponentMenu("Game Events/RendererVisibility/RendererVisibility GameEvent Trigger")]
	public class RendererVisibilityGameEventTrigger : GameEventTrigger<RendererVisibility, RendererVisibilityGameEvent>
	{
	}
}
