/*
 * Timeline marker holding an AnimationGameEvent, the float, int and string values for its
 * AnimationEvent payload, an exposed anchor, a scope and an on/off flag.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using ComponentModel = System.ComponentModel;

[Serializable]
[ComponentModel.DisplayName("Game Event/Animation Game Event")]
public class AnimationSignal : Marker, INotification
{
	public PropertyName id => new PropertyName();
	public TORRIREX.Events.AnimationGameEvent gameEvent;
	public string stringParameter;
	public float floatParameter;
	public int intParameter;
	public ExposedReference<GameObject> anchor;
	public TORRIREX.Events.EventScope scope;
	public bool active = true;
}
