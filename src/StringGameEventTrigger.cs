/*
 * Binds GameEventTrigger to string payloads and StringGameEvent, and adds no members.
 */
using System;
using Unity;
using UnityEngine;

namespace TORRIREX.Events
{
	[AddComponentMenu("Game Events/String/String GameEvent Trigger")]
	public class StringGameEventTrigger : GameEventTrigger<string, StringGameEvent>
	{
	}
}
