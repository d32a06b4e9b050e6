/*
 * Inspector component that raises its serialized event with a stored payload and scope, always
 * anchored at its own GameObject. It raises on demand, after a delay, or automatically on Start,
 * OnEnable or OnDisable.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TORRIREX.Events
{
	public abstract class GameEventTrigger<T, E> : MonoBehaviour where E : GameEvent<T>
	{

		[SerializeField]
		protected E gameEvent;
		[SerializeField]
		protected T payload;
		[SerializeField]
		protected EventScope scope;

		public bool TriggerOnStart = false;
		public bool TriggerOnEnable = false;
		public bool TriggerOnDisable = false;



		#region Methods
		public void Trigger(T payload)
		{
			gameEvent.Raise(new Context()
			{
				scope = scope,
				sender = this,
				scopeAnchor = gameObject
			}, payload);
		}

		/// <summary>
		/// Raises a different event of the same type with this trigger's stored payload, scope and
		/// anchor.
		/// </summary>
		public void TriggerEvent(E eventToTrigger)
		{
			eventToTrigger.Raise(new Context()
			{
				scope = scope,
				sender = this,
				scopeAnchor = gameObject
			}, payload);
		}

		public void Trigger()
		{
			Trigger(payload);
		}

		public void TriggerDelayed(T payload, float delay)
		{
			StartCoroutine(TriggerDelayedCoroutine(payload, delay));
		}

		/// <summary>
		/// Copies the stored payload now, while the event field is read only when the delay ends;
		/// the wait runs as this component's coroutine.
		/// </summary>
		public void TriggerDelayed(float delay)
		{
			StartCoroutine(TriggerDelayedCoroutine(payload, delay));
		}

		protected System.Collections.IEnumerator TriggerDelayedCoroutine(T payload, float delay)
		{
			yield return new WaitForSeconds(delay);
			gameEvent.Raise(new Context()
			{
				scope = scope,
				sender = this,
				scopeAnchor = gameObject
			}, payload);
		}
		#endregion

		#region Unity Callbacks
		private void Start()
		{
			if (TriggerOnStart) Trigger();
		}

		private void OnEnable()
		{
			if (TriggerOnEnable) Trigger();
		}
		private void OnDisable()
		{
			if (TriggerOnDisable) Trigger();
		}
		#endregion
	}
}
