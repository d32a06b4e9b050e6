using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TORRIREX.Events
{
	/// <summary>
	/// Event asset that listeners register with. Global and Scene scopes go through the
	/// registration list, while hierarchy scopes go through the listener cache.
	/// </summary>
	public abstract class GameEvent<T> : ScriptableObject
	{
		// The list of listeners that this event will notify if it is raised.
		private readonly List<IEventListener<GameEvent<T>, T>> eventListeners = new List<IEventListener<GameEvent<T>, T>>();
		/// <summary>
		/// Scratch list reused by getListener to avoid allocating.
		/// </summary>
		private readonly List<IEventListener<GameEvent<T>, T>> listenerBuffer = new List<IEventListener<GameEvent<T>, T>>(5);

		[Tooltip("Log on the console every time the event is raised.")]
		public bool LogEvents = false;

		[Tooltip("Only allow one event to be raised per frame")]
		public bool OnePerFrame = false;

		/// <summary>
		/// Set even when OnePerFrame is off, so turning the flag on at runtime takes effect
		/// straight away.
		/// </summary>
		private int lastFrameRaised = -1;


		#region Methods
		protected abstract IEventListener<GameEvent<T>, T> addComponentTo(GameObject go);

		public abstract Dictionary<int, List<IEventListener<GameEvent<T>, T>>> getComponentCache();

		internal void Raise(Context ctx, T payload)
		{
			Raise(ctx.sender, ctx.scope, payload, ctx.scopeAnchor);
		}

		public void Raise(MonoBehaviour sender, EventScope scope, GameObject scopeAnchor = null)
		{
			Raise(sender, scope, default, scopeAnchor);
		}

		public void Raise(MonoBehaviour sender, EventScope scope, T payload, GameObject scopeAnchor = null)
		{
			// Throttled raises are dropped, not queued; a second raise in the same frame is lost.
			if (OnePerFrame && Time.frameCount == lastFrameRaised)
			{
				if (LogEvents) Debug.Log($"Skipped raising {name}, it was already raised this frame.", sender == null ? null : sender.gameObject);
				return;
			}
			lastFrameRaised = Time.frameCount;
			
			Context ctx = new()
			{
				sender = sender,
				scope = scope,
				scopeAnchor = scopeAnchor
			};
			if (LogEvents) Debug.Log($"● Raised {name} with scope {scope} from {(sender == null ? "null" : sender.name)}", sender == null ? null : sender.gameObject);

			switch (scope)
			{
				case EventScope.Global:
					// Iterating backwards over the listeners registered when the raise began, skipping
					// those unregistered since, lets a listener unregister itself or others during the
					// callback. The return value is ignored, so Global and Scene ignore stop propagation.
					var registered = eventListeners.ToArray();
					for (var i = registered.Length - 1; i >= 0; i--)
					{
						if (!eventListeners.Contains(registered[i])) continue;
						RaiseOnListener(registered[i], ctx, payload);
					}
					break;
				case EventScope.Scene:
					// The scene comes from the anchor, then the sender, then the active scene when
					// both are null.
					var scene = scopeAnchor == null ? (sender == null ? SceneManager.GetActiveScene() : sender.gameObject.scene) : scopeAnchor.scene;
					registered = eventListeners.ToArray();
					for (var i = registered.Length - 1; i >= 0; i--)
					{
						if (!eventListeners.Contains(registered[i]) || registered[i].getGameObject().scene != scene) continue;
						RaiseOnListener(registered[i], ctx, payload);
					}
					break;
				default:
					// Hierarchy scopes need a sender or an anchor; with both null this throws.
					var anchor = scopeAnchor == null ? sender.gameObject : scopeAnchor;
					// Each raise collects into its own list, so a listener that adds, removes or raises
					// during the walk does not change it.
					var listeners = new List<IEventListener<GameEvent<T>, T>>();
					// Listeners are collected in hierarchy order (anchor first, then parents or
					// children), and the first one that asks to stop ends the walk.
					GameEventListener<T, GameEvent<T>>.IncludeAllMonoBehavioursFrom(anchor, scope, listeners, getComponentCache());
					for (var i = 0; i < listeners.Count; i++)
					{
						if (listeners[i].getGameEvent() != this) continue; //A GameObject can have multiple listeners of different events
						if (RaiseOnListener(listeners[i], ctx, payload)) break; //Stop Propagation
					}
					break;
			}
		}

		/// <summary>
		/// Raises the event on the listener.
		/// </summary>
		/// <param name="context">The context of the event.</param>
		/// <returns>If the listener wants to stop propagation.</returns>
		private bool RaiseOnListener(IEventListener<GameEvent<T>, T> listener, Context context, T payload)
		{
			var stop = listener.OnEventRaised(context, payload);
			if (LogEvents) Debug.Log($"└─── {name} recieved in {listener.getGameObject().name}. {(stop ? "Stop" : "Continue")} event propagation.",listener.getGameObject());
			return stop;
		}

		/// <summary>
		/// The coroutine runs on the sender, so a null sender throws, and disabling or destroying
		/// it cancels the pending raise.
		/// </summary>
		public void RaiseDelayed(MonoBehaviour sender, EventScope scope, T payload, float delay, GameObject scopeAnchor = null)
		{
			var ctx = new Context()
			{
				sender = sender,
				scope = scope,
				scopeAnchor = scopeAnchor
			};
			sender.StartCoroutine(RaiseCoroutine(ctx, payload, delay));
		}

		IEnumerator RaiseCoroutine(Context ctx, T payload, float delay)
		{
			if (LogEvents) Debug.Log($"{name} Waiting {delay} seconds to raise.");
			yield return new WaitForSeconds(delay);
			// OnePerFrame is checked when the delay ends, not when RaiseDelayed is called.
			Raise(ctx, payload);
		}


		// Registers the listener for this even, if it was not added.
		internal void RegisterListener(IEventListener<GameEvent<T>, T> listener)
		{
			// Duplicates are ignored, so repeated OnEnable or setGameEvent calls keep one entry
			// per listener.
			if (!eventListeners.Contains(listener))
			{
				eventListeners.Add(listener);
				if (LogEvents) Debug.Log($"{name} registered listener {listener.getGameObject().name}. Count: {eventListeners.Count}");
			}
		}

		// Removes the specified listener from this event.
		internal void UnregisterListener(IEventListener<GameEvent<T>, T> listener)
		{
			if (eventListeners.Remove(listener) && LogEvents) Debug.Log($"{name} removed listener {listener.getGameObject().name}. Count: {eventListeners.Count}");
		}

		/// <summary>
		/// Reuses this event's listener on the GameObject or adds one, then attaches the delegate
		/// to it. Adding the same delegate twice makes it run twice.
		/// </summary>
		public IEventListener<GameEvent<T>, T> AddListener(GameObject gameObject, System.Func<Context, T, bool> action)
		{
			IEventListener<GameEvent<T>, T> listener = getListener(gameObject, true);
			listener.OnEvent += action;
			return listener;
		}

		/// <summary>
		/// Never adds a component; returns null if no listener for this event is on the GameObject.
		/// </summary>
		public IEventListener<GameEvent<T>, T> RemoveListener(GameObject gameObject, System.Func<Context, T, bool> action)
		{
			IEventListener<GameEvent<T>, T> listener = getListener(gameObject, false);
			if (listener != null) listener.OnEvent -= action;
			return listener;
		}

		public IEventListener<GameEvent<T>, T> AddListener(MonoBehaviour behaviour, System.Func<Context, T, bool> action) => AddListener(behaviour.gameObject, action);
		public IEventListener<GameEvent<T>, T> RemoveListener(MonoBehaviour behaviour, System.Func<Context, T, bool> action) => RemoveListener(behaviour.gameObject, action);

		private IEventListener<GameEvent<T>, T> getListener(GameObject gameObject, bool addIfNotPresent = true)
		{
			listenerBuffer.Clear();
			// Only enabled listeners are cached, so a disabled listener is not found and
			// AddListener adds another component.
			GameEventListener<T, GameEvent<T>>.IncludeAllMonoBehavioursFrom(gameObject, EventScope.GameObject, listenerBuffer, getComponentCache());
			IEventListener<GameEvent<T>, T> found = null;
			for (var i = listenerBuffer.Count - 1; i >= 0; i--)
			{
				if (listenerBuffer[i].getGameEvent() != this) continue;
				found = listenerBuffer[i];
				break;
			}
			if (found == null && addIfNotPresent)
			{
				found = addComponentTo(gameObject);
				// Assigning the event registers the new listener, because OnEnable ran inside
				// AddComponent before the event was set.
				found.setGameEvent(this);
			}

			return found;
		}
		#endregion
	}
}
