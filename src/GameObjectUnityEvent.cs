/*
 * Concrete serializable UnityEvent with one GameObject argument, used as a listener's response.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace TORRIREX.Events
{
	[Serializable]
	public class GameObjectUnityEvent : UnityEvent<GameObject>
	{
	}
}
