/*
 * Base component that receives a GameEvent on its GameObject. While enabled, a listener is
 * registered with its event for Global and Scene raises. It is also stored in a static
 * per-GameObject cache for hierarchy-scoped raises; OnEnable adds it to both and OnDisable removes
 * it. On a raise it runs its script delegates, then its inspector UnityEvent, and reports whether
 * propagation stops. IncludeAllMonoBehavioursFrom gathers cached listeners around an anchor in the
 * order GameEvent tries them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace TORRIREX.Events
{
	public abstract class GameEventListener<T, E> : MonoBehaviour, IEventListener<GameEvent<T>, T> 
	where E : GameEvent<T>
	{
		[SerializeField]
		private E gameEvent;
		/// <summary>
		/// Script callbacks from OnEvent; a delegate added twice runs twice, and remove drops one
		/// copy.
		/// </summary>
		private List<Func<Context, T, bool>> scriptDelegates = new ();
		
		/// <summary>
		/// Forces a stop after this listener runs, whatever the delegates return.
		/// </summary>
		public bool StopPropagation = false;

		private int RegisteredEvents => scriptDelegates.Count;

		protected abstract void InvokeUnityEventResponse(Context context, T payload);

		private E lastGameEvent;

		/// <summary>
		/// In play mode, an inspector change of the event on an active, enabled listener moves its
		/// registration to the new event.
		/// </summary>
		private void OnValidate()
		{
			if (Application.isPlaying && lastGameEvent != gameEvent && isActiveAndEnabled)
				RegisterListener();
		}

		public GameEvent<T> getGameEvent() => gameEvent;
		public void setGameEvent(GameEvent<T> gameEvent)
		{
			lastGameEvent = this.gameEvent;
			this.gameEvent = (E)gameEvent;
			RegisterListener();
		}
		public GameObject getGameObject() => gameObject;

		public event Func<Context, T, bool> OnEvent
		{
			add { scriptDelegates.Add(value); }
			remove { scriptDelegates.Remove(value); }
		}

		/// <summary>
		/// Does nothing for the same event; otherwise unregisters from the old one and registers
		/// with the new one, either of which may be null.
		/// </summary>
		public void SetGameEvent(E newEvent)
		{
			if (newEvent == gameEvent)
				return;

			if (gameEvent != null)
				gameEvent.UnregisterListener(this);

			gameEvent = newEvent;

			if (gameEvent != null)
				gameEvent.RegisterListener(this);
		}

		public virtual bool canTriggerEvent(Context context, T payload) { return true; }

		public bool OnEventRaised(Context context, T payload)
		{
			bool stop = false;
			// A refusal skips the delegates and the UnityEvent and returns false, so the raise
			// continues to the next listener.
			if (!canTriggerEvent(context, payload)) return stop;
			for (var i = 0; i < scriptDelegates.Count; i++)
			{
				// Every delegate runs; any one of them returning true stops propagation.
				stop |= scriptDelegates[i].Invoke(context, payload);
			}

			//Invoke Inspector hooked Events
			InvokeUnityEventResponse(context, payload);
			return stop || StopPropagation;
		}

		protected void OnEnable()
		{
			IncludeGameObjectInCache();
			RegisterListener();
		}

		private void RegisterListener()
		{
			if (lastGameEvent != null)
				lastGameEvent.UnregisterListener(this);
			// Remembers the registered event, so an inspector change can unregister from it.
			lastGameEvent = gameEvent;

			if (gameEvent == null)
				return;

			gameEvent.RegisterListener(this);
		}

		private void OnDisable()
		{
			RemoveGameObjectFromCache();
			if (gameEvent == null)
				return;

			gameEvent.UnregisterListener(this);
		}
		
		protected void OnDestroy()
		{
			RemoveGameObjectFromCache();
			scriptDelegates.Clear();
		}

		/// <summary>
		/// Each closed generic type has its own static dictionary. IncludeAllMonoBehavioursFrom
		/// therefore takes the cache as an argument: GameEvent calls it through
		/// GameEventListener&lt;T, GameEvent&lt;T&gt;&gt; but passes the concrete listener type's
		/// cache.
		/// </summary>
		public static Dictionary<int, List<IEventListener<GameEvent<T>, T>>> MonoBehaviourCache = new ();

		private void IncludeGameObjectInCache()
		{
			var id = gameObject.GetInstanceID();
			if (MonoBehaviourCache.TryGetValue(id, out var value))
			{
				value.Add(this);
			}
			else
			{
				MonoBehaviourCache.Add(id, new List<IEventListener<GameEvent<T>, T>>() { this });
			}
		}
		
		private void RemoveGameObjectFromCache()
		{
			var id = gameObject.GetInstanceID();
			if(MonoBehaviourCache.TryGetValue(id, out var value))
			{
				value.Remove(this);
				// Removing emptied entries means the dictionary never holds an empty list.
				if (value.Count == 0)
					MonoBehaviourCache.Remove(id);
			}
		}

		/// <summary>
		/// Order decides which listener can stop propagation first: ancestors are added nearest
		/// first, children by sibling index and descendants depth first. A null anchor, Global or
		/// Scene adds nothing.
		/// </summary>
		public static void IncludeAllMonoBehavioursFrom(GameObject anchor, EventScope scope, List<IEventListener<GameEvent<T>, T>> behaviourList, Dictionary<int, List<IEventListener<GameEvent<T>, T>>> cache)
		{
			if (anchor == null) return;
			Transform anchorTransform = anchor.transform;
			switch (scope)
			{
				case EventScope.GameObject:
					if (cache.TryGetValue(anchor.GetInstanceID(), out var value))
					{
						for (var i = 0; i < value.Count; i++)
						{
							behaviourList.Add(value[i]);
						}
					}
					break;
				case EventScope.Parents:
					GameEventListener<T, E>.IncludeAllMonoBehavioursFrom(anchor, EventScope.GameObject, behaviourList, cache);
					Transform parent = anchorTransform.parent;
					while (parent != null)
					{
						GameEventListener<T, E>.IncludeAllMonoBehavioursFrom(parent.gameObject, EventScope.GameObject, behaviourList, cache);
						parent = parent.parent;
					}
					break;
				case EventScope.Childs:
					GameEventListener<T, E>.IncludeAllMonoBehavioursFrom(anchor, EventScope.GameObject, behaviourList, cache);
					int childCount = anchorTransform.childCount;
					for (var i = 0; i < childCount; i++)
					{
						GameEventListener<T, E>.IncludeAllMonoBehavioursFrom(anchorTransform.GetChild(i).gameObject, EventScope.GameObject, behaviourList, cache);
					}
					break;
				case EventScope.Descendants:
					GameEventListener<T, E>.IncludeAllMonoBehavioursFrom(anchor, EventScope.GameObject, behaviourList, cache);
					childCount = anchorTransform.childCount;
					for (var i = 0; i < childCount; i++)
					{
						GameEventListener<T, E>.IncludeAllMonoBehavioursFrom(anchorTransform.GetChild(i).gameObject, EventScope.Descendants, behaviourList, cache);
					}
					break;
				// Excludes the anchor and its children; a root anchor has no siblings, so nothing
				// is added.
				case EventScope.Silbings:
					if (anchorTransform.parent != null)
					{
						Transform p = anchorTransform.parent;
						int count = p.childCount;
						for (var i = 0; i < count; i++)
						{
							Transform t = p.GetChild(i);
							if (t == anchorTransform) continue;
							GameEventListener<T, E>.IncludeAllMonoBehavioursFrom(t.gameObject, EventScope.GameObject, behaviourList, cache);
						}
					}
					break;
				// The anchor, then its siblings without their children, then every descendant of
				// the anchor.
				case EventScope.SiblingsAndDescendants:
					GameEventListener<T, E>.IncludeAllMonoBehavioursFrom(anchor, EventScope.GameObject, behaviourList, cache);
					if (anchorTransform.parent != null)
					{
						Transform p = anchorTransform.parent;
						int count = p.childCount;
						for (var i = 0; i < count; i++)
						{
							Transform t = p.GetChild(i);
							if (t == anchorTransform) continue;
							GameEventListener<T, E>.IncludeAllMonoBehavioursFrom(t.gameObject, EventScope.GameObject, behaviourList, cache);
						}
					}
					childCount = anchorTransform.childCount;
					for (var i = 0; i < childCount; i++)
					{
						GameEventListener<T, E>.IncludeAllMonoBehavioursFrom(anchorTransform.GetChild(i).gameObject, EventScope.Descendants, behaviourList, cache);
					}
					break;
			}
		}
			
	}
}
