/*
 * Binds GameEventTrigger to int payloads and IntegerGameEvent, and adds no members.
 */
using Unity;
using UnityEngine;

namespace TORRIREX.Events
{
	[AddComponentMenu("Game Events/Integer/Integer GameEvent Trigger")]
	public class IntegerGameEventTrigger : GameEventTrigger<int, IntegerGameEvent>
	{
	}
}
