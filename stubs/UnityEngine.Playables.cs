// Stand-in for the engine (Unity), namespaces UnityEngine.Playables and UnityEngine.Timeline: not
// the engine's code. A director is only its table of exposed references; no timeline playback, so
// the host hands markers to their receivers itself.
using System;
using System.Collections.Generic;

namespace UnityEngine.Playables
{
	public struct Playable
	{
	}

	public interface INotification
	{
		PropertyName id { get; }
	}

	public interface INotificationReceiver
	{
		void OnNotify(Playable origin, INotification notification, object context);
	}

	public struct PlayableGraph
	{
		private readonly IExposedPropertyTable resolver;

		internal PlayableGraph(IExposedPropertyTable resolver)
		{
			this.resolver = resolver;
		}

		public IExposedPropertyTable GetResolver() => resolver;
	}

	public class PlayableDirector : Behaviour, IExposedPropertyTable
	{
		private readonly Dictionary<PropertyName, Object> references = new Dictionary<PropertyName, Object>();

		public PlayableGraph playableGraph => new PlayableGraph(this);

		public void SetReferenceValue(PropertyName id, Object value) => references[id] = value;

		public Object GetReferenceValue(PropertyName id, out bool idValid)
		{
			idValid = references.TryGetValue(id, out var value);
			return value;
		}
	}
}

namespace UnityEngine.Timeline
{
	public abstract class Marker : ScriptableObject
	{
	}

	public abstract class TrackAsset : ScriptableObject
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class TrackBindingTypeAttribute : Attribute
	{
		public TrackBindingTypeAttribute(Type type)
		{
		}
	}
}
