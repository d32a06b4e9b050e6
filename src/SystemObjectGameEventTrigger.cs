/*
 * Binds GameEventTrigger to System.Object payloads and SystemObjectGameEvent, and declares no
 * members.
 */
using System;
using Unity;
using UnityEngine;

namespace TORRIREX.Events
{
	[AddComponentMenu("Game Events/Object/System Object GameEvent Trigger")]
	public class SystemObjectGameEventTrigger : GameEventTrigger<object, SystemObjectGameEvent>
	{
	}
}
