/*
 * Inspector component that raises an AnimationGameEvent with a serialized AnimationEvent payload.
 */
using UnityEngine;

namespace TORRIREX.Events
{
	[AddComponentMenu("Game Events/Animation/Animation GameEvent Trigger")]
	public class AnimationGameEventTrigger : GameEventTrigger<AnimationEvent, AnimationGameEvent>
	{
	}
}
