/*
 * Raises a RendererVisibilityGameEvent each time Unity reports that this object's renderer became
 * visible or invisible. Each raise uses this component as sender, the configured scope, which
 * defaults to Parents, and this GameObject. Nothing is raised until the renderer is cached or when
 * no event is assigned.
 */
using UnityEngine;

namespace TORRIREX.Events
{
	[RequireComponent(typeof(Renderer))]
	public class VisibilityEventRouter : MonoBehaviour
	{
		private void OnBecameVisible()
		{
			if (m_renderer != null && VisibilityEvent != null)
			{
				VisibilityEvent.Raise(this, Scope, new RendererVisibility
				{
					renderer = m_renderer,
					visible = true
				}, gameObject);
			}
		}

		private void OnBecameInvisible()
		{
			if (m_renderer != null && VisibilityEvent != null)
			{
				VisibilityEvent.Raise(this, Scope, new RendererVisibility
				{
					renderer = m_renderer,
					visible = false
				}, gameObject);
			}
		}

		/// <summary>
		/// The renderer is found again on every enable; RequireComponent keeps one on this object.
		/// </summary>
		private void OnEnable()
		{
			m_renderer = GetComponent<Renderer>();
		}

		public RendererVisibilityGameEvent VisibilityEvent;

		public EventScope Scope = EventScope.Parents;

		private Renderer m_renderer;
	}
}
