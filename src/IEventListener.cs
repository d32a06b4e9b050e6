/*
 * Listener contract: get or set its event, expose its GameObject, and receive payloads of type T.
 */
using System;
using UnityEngine;

namespace TORRIREX.Events
{
	public interface IEventListener<E, T>
	{
		E getGameEvent();

		void setGameEvent(E gameEvent);

		GameObject getGameObject();

		event Func<Context, T, bool> OnEvent;

		bool OnEventRaised(Context context, T payload);
	}
}
