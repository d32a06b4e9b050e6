/*
 * Bundles an event's sending behaviour, its scope and a scope anchor GameObject; empty is the
 * all-default value.
 */
using System;
using UnityEngine;

namespace TORRIREX.Events
{
	[Serializable]
	public struct Context
	{
		public static Context empty = default(Context);

		public MonoBehaviour sender;

		public EventScope scope;

		public GameObject scopeAnchor;
	}
}
