/*
 * Defines the scopes an event can reach, and whether a time is in seconds or normalized.
 */
using System;

namespace TORRIREX.Events
{
	public enum EventScope
	{
		Global,
		Scene,
		Parents,
		Childs,
		Descendants,
		Silbings,
		GameObject,
		SiblingsAndDescendants
	}

	[Serializable]
	public enum TimeValue
	{
		Seconds,
		Normalized
	}
}
