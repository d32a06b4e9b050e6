/*
 * Binds GameEventTrigger to Void payloads and VoidGameEvent, and declares no members.
 */
using System;
using Unity;
using UnityEngine;

namespace TORRIREX.Events
{
	[AddComponentMenu("Game Events/Void/Void GameEvent Trigger")]
	public class VoidGameEventTrigger : GameEventTrigger<Void, VoidGameEvent>
	{
	}
}
