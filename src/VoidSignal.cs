/*
 * Timeline marker carrying a VoidGameEvent, an exposed anchor reference, a scope and an on/off
 * flag, which VoidSignalRouter raises without a payload.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using ComponentModel = System.ComponentModel;

[Serializable]
[ComponentModel.DisplayName("Game Event/Void Game Event")]
public class VoidSignal : Marker, INotification
{
	public PropertyName id => new PropertyName();
	public TORRIREX.Events.VoidGameEvent gameEvent;
	public ExposedReference<GameObject> anchor;
	public TORRIREX.Events.EventScope scope;
	public bool active = true;
}
