/*
 * Runs the event system end to end on a small scene. Level holds Player, which later gets Button
 * and Ball, while Hud, Hero, Stage and Spotlight stand apart. Print gives every listener a
 * response that writes to the console. Each section then raises through one more path: a direct
 * Raise, a trigger on enable, physics and visibility messages, an animation event, an animator
 * state behaviour and two timeline signal routers. Sections run top to bottom and reuse earlier
 * objects, so a listener added in one section still hears later raises of its asset.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TORRIREX.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;

/// <summary>
/// Plays the engine's part: creates the assets and objects, sets what the inspector would set,
/// steps frames and delivers the engine's callbacks. Each listener prints what reaches it.
/// </summary>
internal static class Program
{
	private static void Main()
	{
		// One asset is heard by three listeners, and the two raises below show how scope narrows
		// who hears it.
		var score = Asset<IntegerGameEvent>("Score");
		var level = new GameObject("Level");
		var player = Child("Player", level);
		var hud = new GameObject("Hud");
		// Hud is a root with no link to Player, so the Parents raise anchored on Player reaches
		// Player and then Level, never Hud.
		Print(level.AddComponent<IntegerGameEventListener>(), score, value => value.ToString());
		Print(player.AddComponent<IntegerGameEventListener>(), score, value => value.ToString());
		Print(hud.AddComponent<IntegerGameEventListener>(), score, value => value.ToString());

		Console.WriteLine("Global raise of 10:");
		score.Raise(10);
		Console.WriteLine("Raise of 20 to the Parents of Player:");
		// The arguments are sender, scope, payload and anchor; with no sender, the anchor alone
		// says where the walk starts.
		score.Raise(null, EventScope.Parents, 20, player);

		Console.WriteLine("Trigger on Button, under Player, raising 5 to its Parents when enabled:");
		var button = Child("Button", player);
		// The trigger is added while Button is inactive, so its fields are written before
		// activation delivers the enable callback. With TriggerOnEnable set, that callback raises
		// 5 upward from Button: Player and Level hear it, and Button itself has no listener.
		button.SetActive(false);
		var trigger = button.AddComponent<IntegerGameEventTrigger>();
		Serialize(trigger, "gameEvent", score);
		Serialize(trigger, "payload", 5);
		Serialize(trigger, "scope", EventScope.Parents);
		trigger.TriggerOnEnable = true;
		button.SetActive(true);
		// Steps one 1/60 s frame of the engine loop, which is what runs start callbacks and timed
		// raises.
		EngineLoop.Step(1f / 60f);

		Console.WriteLine("Ball touching Wall, then passing through Gate:");
		var contact = Asset<Rigidbody2DInteractionGameEvent>("Contact");
		var ball = Child("Ball", player);
		ball.AddComponent<Collider2D>();
		// The router needs the Collider2D beside it and raises each contact on the Contact asset
		// upward from Ball, so the listener on Player hears it.
		ball.AddComponent<Rigidbody2DInteractionRouter>().InteractionEvent = contact;
		var contactListener = player.AddComponent<Rigidbody2DInteractionGameEventListener>();
		// Both filters are opened so that all four messages below get through.
		contactListener.allowedInteractionType = Rigidbody2DInteractionGameEventListener.InteractionType.TriggerAndCollision;
		contactListener.allowedInteractionAction = Rigidbody2DInteractionGameEventListener.InteractionAction.EnterAndExit;
		// isCollision selects the field that names the other party: the Collision2D's object for
		// collisions, and the Collider2D in other for triggers.
		Print(contactListener, contact, interaction => interaction.isCollision
			? $"collision {interaction.interaction} with {interaction.collision.gameObject.name}"
			: $"trigger {interaction.interaction} with {interaction.other.name}");
		// Wall exists only as the object named in the collision, and Gate is a lone collider
		// outside the tree.
		var wall = new Collision2D { gameObject = new GameObject("Wall") };
		var gate = new GameObject("Gate").AddComponent<Collider2D>();
		// SendMessage delivers the physics callbacks by name: enter then exit for the collision,
		// then the same for the trigger.
		ball.SendMessage("OnCollisionEnter2D", wall);
		ball.SendMessage("OnCollisionExit2D", wall);
		ball.SendMessage("OnTriggerEnter2D", gate);
		ball.SendMessage("OnTriggerExit2D", gate);

		Console.WriteLine("Ball's renderer coming into view and leaving it:");
		var visibility = Asset<RendererVisibilityGameEvent>("Visibility");
		ball.AddComponent<Renderer>();
		// Visibility changes are raised upward from Ball, reaching Level through Player.
		ball.AddComponent<VisibilityEventRouter>().VisibilityEvent = visibility;
		Print(level.AddComponent<RendererVisibilityGameEventListener>(), visibility, change => $"{change.renderer.name} visible {change.visible}");
		ball.SendMessage("OnBecameVisible");
		ball.SendMessage("OnBecameInvisible");

		Console.WriteLine("Animation event on Hero carrying Footstep:");
		var footstep = Asset<AnimationGameEvent>("Footstep");
		var hero = new GameObject("Hero");
		// The router reads which asset to raise from the event's objectReferenceParameter, so
		// Footstep is named inside the event sent below.
		hero.AddComponent<AnimationEventRouter>();
		Print(hero.AddComponent<AnimationGameEventListener>(), footstep, Describe);
		// The whole AnimationEvent is the payload; Describe prints its string, an intParameter
		// left at 0, and its time of 0.25 s.
		hero.SendMessage("RouteAnimationEvent", new AnimationEvent { stringParameter = "left foot", time = 0.25f, objectReferenceParameter = footstep });

		Console.WriteLine("Hero's animator state, 2 s long, entered, updated at 0.3, 0.6 and 1.2, left at 1.3:");
		var stateEvent = Asset<AnimationGameEvent>("State");
		// This second listener on Hero is bound to State, so it hears none of the Footstep raises,
		// and the Footstep listener hears none of these.
		Print(hero.AddComponent<AnimationGameEventListener>(), stateEvent, Describe);
		var animator = hero.AddComponent<Animator>();
		var state = ScriptableObject.CreateInstance<StateMachineBehaviourEvent>();
		// Scope GameObject raises on the animator's object, Hero, which is where the State
		// listener sits.
		state.OnEnter = new List<SMBAnimationEvent> { new SMBAnimationEvent { Event = stateEvent, Scope = EventScope.GameObject, Parameters = { m_string = "enter" } } };
		// A NormalizedTime of 0.5 in a 2 s state is passed by the 0.6 update. The carried time is
		// normalized time times length, here 0.6 × 2 = 1.2 s. Without RepeatOnLoop, the 1.2 update
		// in the second loop does not raise it again.
		state.OnUpdate = new List<SMBTimedAnimationEvent> { new SMBTimedAnimationEvent { Event = stateEvent, Scope = EventScope.GameObject, TimeValue = TimeValue.Normalized, NormalizedTime = 0.5f, Parameters = { m_string = "half way" } } };
		state.OnExit = new List<SMBAnimationEvent> { new SMBAnimationEvent { Event = stateEvent, Scope = EventScope.GameObject, Parameters = { m_string = "exit" } } };
		state.OnStateEnter(animator, new AnimatorStateInfo { normalizedTime = 0f, length = 2f }, 0);
		foreach (var normalizedTime in new[] { 0.3f, 0.6f, 1.2f })
		{
			state.OnStateUpdate(animator, new AnimatorStateInfo { normalizedTime = normalizedTime, length = 2f }, 0);
		}
		// Exit at 1.3 raises the exit entry; the enter entry was raised by OnStateEnter above.
		state.OnStateExit(animator, new AnimatorStateInfo { normalizedTime = 1.3f, length = 2f }, 0);

		Console.WriteLine("Timeline on Stage sending a Void and an Animation signal anchored on Spotlight:");
		var stage = new GameObject("Stage");
		var director = stage.AddComponent<PlayableDirector>();
		var spotlight = new GameObject("Spotlight");
		// The director's table maps the name spotlight to the Spotlight object, and both signals
		// below name their anchor by this key.
		director.SetReferenceValue(new PropertyName("spotlight"), spotlight);
		var cue = Asset<VoidGameEvent>("Cue");
		var line = Asset<AnimationGameEvent>("Line");
		Print(spotlight.AddComponent<VoidGameEventListener>(), cue, _ => "signal");
		Print(spotlight.AddComponent<AnimationGameEventListener>(), line, Describe);
		// Routers sits under Stage with no director of its own, so the routers resolve the anchor
		// through Stage's director above them.
		var routers = Child("Routers", stage);
		var voidSignal = ScriptableObject.CreateInstance<VoidSignal>();
		voidSignal.gameEvent = cue;
		voidSignal.scope = EventScope.GameObject;
		voidSignal.anchor.exposedName = new PropertyName("spotlight");
		// OnNotify is called directly with an empty Playable and no context. The signal's
		// GameObject scope on the resolved Spotlight reaches the Void listener there.
		routers.AddComponent<VoidSignalRouter>().OnNotify(new Playable(), voidSignal, null);
		var animationSignal = ScriptableObject.CreateInstance<AnimationSignal>();
		animationSignal.gameEvent = line;
		animationSignal.scope = EventScope.GameObject;
		animationSignal.anchor.exposedName = new PropertyName("spotlight");
		animationSignal.stringParameter = "curtain up";
		animationSignal.intParameter = 1;
		// The Line payload carries the marker's string and int, with the Line asset as its object
		// reference.
		routers.AddComponent<AnimationSignalRouter>().OnNotify(new Playable(), animationSignal, null);
	}

	/// <summary>
	/// The name is what printed lines use to say which event was heard.
	/// </summary>
	private static E Asset<E>(string name) where E : ScriptableObject, new()
	{
		var asset = ScriptableObject.CreateInstance<E>();
		asset.name = name;
		return asset;
	}

	private static GameObject Child(string name, GameObject parent)
	{
		var go = new GameObject(name);
		// Parenting is the path that the Parents scope and the routers walk up through.
		go.transform.SetParent(parent.transform);
		return go;
	}

	private static string Describe(AnimationEvent animationEvent) => $"\"{animationEvent.stringParameter}\" int {animationEvent.intParameter} at {animationEvent.time} s";

	/// <summary>
	/// What the inspector sets on a listener: its asset, and a response, here one that prints.
	/// </summary>
	private static void Print<T, E>(GameEventListener<T, E> listener, E asset, Func<T, string> show) where E : GameEvent<T>
	{
		var field = listener.GetType().GetField("EventResponse");
		// UnityEvent<T> is abstract, so the concrete type declared on the EventResponse field is
		// the one instantiated.
		var response = (UnityEvent<T>)Activator.CreateInstance(field.FieldType);
		// The closure captures listener and asset, so each printed line names who heard which
		// event.
		response.AddListener(payload => Console.WriteLine($"  {listener.name} heard {asset.name}: {show(payload)}"));
		field.SetValue(listener, response);
		// The asset is bound last, after the response is in place.
		listener.SetGameEvent(asset);
	}

	/// <summary>
	/// Writes a serialized field the way scene loading does, on an object not yet active.
	/// </summary>
	private static void Serialize(object component, string field, object value)
	{
		// Only non-public instance fields are searched; an unknown name makes GetField return
		// null, and SetValue then throws.
		component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
	}
}
