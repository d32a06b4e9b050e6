/*
 * Binds a Timeline track to a router that raises the AnimationGameEvent of each active
 * AnimationSignal it is notified of. It builds an AnimationEvent payload from the signal's
 * parameters. The signal's exposed anchor is resolved through the resolver of the router's
 * PlayableDirector.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

[TrackBindingType(typeof(AnimationSignalRouter))]
public class AnimationSignalTrack : TrackAsset
{

}
public class AnimationSignalRouter : MonoBehaviour, INotificationReceiver
{
	public PlayableDirector director;

	private IExposedPropertyTable table;

	private void Awake()
	{
		// The warning is logged only when no director is assigned or found above.
		if (director == null)
		{
			director = FindComponentInAncestors();
			if (director == null) Debug.LogWarning("The router wont be able to resolve the anchor of the signals because the director is null.");
		}
	}

	private void Reset()
	{
		if (director == null)
		{
			director = FindComponentInAncestors();
		}
	}

	/// <summary>
	/// Returns the nearest PlayableDirector on this GameObject or an ancestor, or null if none has
	/// one.
	/// </summary>
	public PlayableDirector FindComponentInAncestors()
	{
		PlayableDirector ancestorDirector = null;
		Transform parent = gameObject.transform;
		bool found = false;
		while (!found && parent != null)
		{
			ancestorDirector = parent.gameObject.GetComponent<PlayableDirector>();
			found = ancestorDirector != null;
			parent = parent.transform.parent;
		}

		return ancestorDirector;
	}

	public void OnNotify(Playable origin, INotification notification, object context)
	{
		AnimationSignal signal = notification as AnimationSignal;
		if (signal == null) return;
		if (!signal.active) return;
		if (table == null && director != null)
		{
			table = director.playableGraph.GetResolver();
		}
		// With no director the anchor is null, and GameEvent then anchors hierarchy scopes at this
		// router.
		GameObject anchor = table == null ? null : signal.anchor.Resolve(table);
		// The event itself goes into objectReferenceParameter, as AnimationEventRouter expects of
		// its animation events.
		signal.gameEvent?.Raise(this, signal.scope, new AnimationEvent()
		{
			floatParameter = signal.floatParameter,
			stringParameter = signal.stringParameter,
			objectReferenceParameter = signal.gameEvent,
			intParameter = signal.intParameter
		}, anchor);
	}
}
