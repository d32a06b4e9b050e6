/*
 * Concrete serializable UnityEvent taking one RendererVisibility, used as a listener's response.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace TORRIREX.Events
{
	[Serializable]
	public class RendererVisibilityUnityEvent : UnityEvent<RendererVisibility>
	{
	}
}
