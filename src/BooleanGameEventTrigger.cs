/*
 * Inspector component that raises a BooleanGameEvent with a serialized bool payload.
 */
using System;
using UnityEngine;

namespace TORRIREX.Events
{
	[AddComponentMenu("Game Events/Boolean/Boolean GameEvent Trigger")]
	public class BooleanGameEventTrigger : GameEventTrigger<bool, BooleanGameEvent>
	{
	}
}
