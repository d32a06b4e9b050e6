/*
 * Forwards Unity animation events to the AnimationGameEvent stored as the event's object
 * parameter. It raises that event with the configured scope, with this GameObject as anchor and
 * the AnimationEvent as payload.
 */
using UnityEngine;

public class AnimationEventRouter : MonoBehaviour
{

	public bool Active = true;

	public TORRIREX.Events.EventScope EventsScope = TORRIREX.Events.EventScope.GameObject;

	private void RouteAnimationEvent(AnimationEvent data)
	{
		if (!Active) return;
		if (data == null)
		{
			Debug.LogWarning("Animation event had no Event Data.");
			return;
		}
		TORRIREX.Events.AnimationGameEvent gameEvent = data.objectReferenceParameter as TORRIREX.Events.AnimationGameEvent;
		if (gameEvent == null)
		{
			Debug.LogError("Animation event object is not an AnimationGameEvent.");
			return;
		}
		gameEvent.Raise(this, EventsScope, data, gameObject);
	}
}
