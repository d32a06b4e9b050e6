/*
 * Payload pairing a renderer with whether it became visible or invisible.
 */
using UnityEngine;

namespace TORRIREX.Events
{
	public struct RendererVisibility
	{
		public Renderer renderer;

		public bool visible;
	}
}
