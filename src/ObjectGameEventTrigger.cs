/*
 * Binds GameEventTrigger to UnityEngine.Object payloads and ObjectGameEvent, and declares no
 * members.
 */
using System;
using Unity;
using UnityEngine;

namespace TORRIREX.Events
{
	[AddComponentMenu("Game Events/Object/Object GameEvent Trigger")]
	public class ObjectGameEventTrigger : GameEventTrigger<UnityEngine.Object, ObjectGameEvent>
	{
	}
}
