/*
 * Binds a Timeline track to a router that raises the VoidGameEvent of each active VoidSignal it is
 * notified of, using the signal's scope and anchor. The anchor is resolved through the resolver of
 * a PlayableDirector assigned or found on this object or an ancestor. With no director the anchor
 * is null, and GameEvent then anchors hierarchy scopes at the router itself.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

[TrackBindingType(typeof(VoidSignalRouter))]
public class VoidSignalTrack : TrackAsset
{

}
public class VoidSignalRouter : MonoBehaviour, INotificationReceiver
{
	public PlayableDirector director;

	private IExposedPropertyTable table;

	private void Awake()
	{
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
		VoidSignal signal = notification as VoidSignal;
		if (signal == null) return;
		if (!signal.active) return;
		// Fetched once and reused for later signals.
		if (table == null && director != null)
		{
			table = director.playableGraph.GetResolver();
		}
		GameObject anchor = table == null ? null : signal.anchor.Resolve(table);
		signal.gameEvent?.Raise(this, signal.scope, anchor);
	}
}
