/*
 * Binds GameEventTrigger to ScriptableObject payloads and ScriptableObjectGameEvent, and declares
 * no members.
 */
using Unity;
using UnityEngine;

namespace TORRIREX.Events
{
	[AddComponentMenu("Game Events/ScriptableObject/ScriptableObject GameEvent Trigger")]
	public class ScriptableObjectGameEventTrigger : GameEventTrigger<ScriptableObject, ScriptableObjectGameEvent>
	{
	}
}
