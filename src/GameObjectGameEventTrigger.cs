/*
 * Binds GameEventTrigger to GameObject payloads and GameObjectGameEvent, and declares no members.
 */
using Unity;
using UnityEngine;

namespace TORRIREX.Events
{
	[AddComponentMenu("Game Events/GameObject/GameObject GameEvent Trigger")]
	public class GameObjectGameEventTrigger : GameEventTrigger<GameObject, GameObjectGameEvent>
	{
	}
}
