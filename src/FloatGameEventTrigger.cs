/*
 * Inspector component that raises a FloatGameEvent with a serialized float payload.
 */
using UnityEngine;

namespace TORRIREX.Events
{
	[AddComponentMenu("Game Events/Float/Float GameEvent Trigger")]
	public class FloatGameEventTrigger : GameEventTrigger<float, FloatGameEvent>
	{
	}
}
