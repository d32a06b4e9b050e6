/*
 * Tests the routers that turn engine callbacks into raises: 2D contacts, renderer visibility,
 * animation events, animator state callbacks and timeline signals. It also tests the interaction
 * listener's filter. Each test delivers the callback by SendMessage or a direct call and checks
 * what listeners record. That record shows both the payload built and, through scope and anchor,
 * which objects are reached. The state behaviour tests trace normalized times through enter,
 * update and exit calls, and the signal tests resolve anchors through a director's reference
 * table.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Playables;
using Xunit;
using static TORRIREX.Events.Tests.Engine;
using InteractionAction = TORRIREX.Events.Rigidbody2DInteractionGameEventListener.InteractionAction;
using InteractionType = TORRIREX.Events.Rigidbody2DInteractionGameEventListener.InteractionType;

namespace TORRIREX.Events.Tests
{
	public class RouterTests
	{
		/// <summary>
		/// Opens both filters so every contact the router raises is recorded.
		/// </summary>
		private static List<Rigidbody2DInteraction> HearAll(GameObject go, Rigidbody2DInteractionGameEvent asset)
		{
			var listener = go.AddComponent<Rigidbody2DInteractionGameEventListener>();
			listener.allowedInteractionType = InteractionType.TriggerAndCollision;
			listener.allowedInteractionAction = InteractionAction.EnterAndExit;
			return Hear(listener, asset);
		}

		[Fact]
		public void InteractionRouterRaisesContactsToTheParentsOfItsObjectOrOfTheOther()
		{
			var asset = Asset<Rigidbody2DInteractionGameEvent>();
			var body = new GameObject("body");
			var feet = Child("feet", body);
			feet.AddComponent<Collider2D>();
			var router = feet.AddComponent<Rigidbody2DInteractionRouter>();
			router.InteractionEvent = asset;
			var room = new GameObject("room");
			var wall = Child("wall", room).AddComponent<Collider2D>();
			var heardByBody = HearAll(body, asset);
			var heardByRoom = HearAll(room, asset);
			// The collision only needs the other object, while the trigger messages pass the
			// wall's collider itself.
			var collision = new Collision2D { gameObject = wall.gameObject };

			// By default each contact is raised upward from feet, so body hears all four in
			// message order.
			feet.SendMessage("OnCollisionEnter2D", collision);
			feet.SendMessage("OnCollisionExit2D", collision);
			feet.SendMessage("OnTriggerEnter2D", wall);
			feet.SendMessage("OnTriggerExit2D", wall);
			// With the other collider as anchor, the raise starts at wall and climbs to room;
			// body's record stays at four, and room hears only this one.
			router.useOtherColliderAsAnchor = true;
			feet.SendMessage("OnTriggerEnter2D", wall);

			Assert.Equal(new[] { "True enter wall", "True exit wall", "False enter wall", "False exit wall" },
				heardByBody.Select(p => $"{p.isCollision} {p.interaction} {(p.isCollision ? p.collision.gameObject.name : p.other.name)}"));
			Assert.Equal(new[] { wall }, heardByRoom.Select(p => p.other));
		}

		[Theory]
		[InlineData(InteractionType.Trigger, InteractionAction.Enter, "..T.")]
		[InlineData(InteractionType.Trigger, InteractionAction.Exit, "...T")]
		[InlineData(InteractionType.Trigger, InteractionAction.EnterAndExit, "..TT")]
		[InlineData(InteractionType.Collision, InteractionAction.Enter, "T...")]
		[InlineData(InteractionType.Collision, InteractionAction.Exit, ".T..")]
		[InlineData(InteractionType.Collision, InteractionAction.EnterAndExit, "TT..")]
		[InlineData(InteractionType.TriggerAndCollision, InteractionAction.Enter, "T.T.")]
		[InlineData(InteractionType.TriggerAndCollision, InteractionAction.Exit, ".T.T")]
		[InlineData(InteractionType.TriggerAndCollision, InteractionAction.EnterAndExit, "TTTT")]
		public void InteractionListenerFiltersByKindAndByEnterOrExit(InteractionType type, InteractionAction action, string accepted)
		{
			var listener = new GameObject("filter").AddComponent<Rigidbody2DInteractionGameEventListener>();
			listener.allowedInteractionType = type;
			listener.allowedInteractionAction = action;
			// Collision enter, collision exit, trigger enter, trigger exit.
			var payloads = new[] { true, false }.SelectMany(isCollision => new[] { Rigidbody2DInteraction.Interaction.enter, Rigidbody2DInteraction.Interaction.exit },
				(isCollision, interaction) => new Rigidbody2DInteraction { isCollision = isCollision, interaction = interaction });

			// The filter is called directly with a default context, so no raise or scope is
			// involved.
			Assert.Equal(accepted, string.Concat(payloads.Select(p => listener.canTriggerEvent(default, p) ? "T" : ".")));
		}

		[Fact]
		public void VisibilityRouterRaisesTheRendererAndFlagToItsParents()
		{
			var asset = Asset<RendererVisibilityGameEvent>();
			var actor = new GameObject("actor");
			var sprite = Child("sprite", actor);
			var renderer = sprite.AddComponent<Renderer>();
			sprite.AddComponent<VisibilityEventRouter>().VisibilityEvent = asset;
			// actor is sprite's parent, while elsewhere is an unrelated root and must hear
			// nothing.
			var heard = Hear(actor.AddComponent<RendererVisibilityGameEventListener>(), asset);
			var heardElsewhere = Hear(new GameObject("elsewhere").AddComponent<RendererVisibilityGameEventListener>(), asset);

			sprite.SendMessage("OnBecameVisible");
			sprite.SendMessage("OnBecameInvisible");

			// Visible comes first, then invisible, each carrying the sprite's renderer.
			Assert.Equal(new[] { new RendererVisibility { renderer = renderer, visible = true }, new RendererVisibility { renderer = renderer, visible = false } }, heard);
			Assert.Empty(heardElsewhere);
		}

		[Fact]
		public void AnimationEventRouterRaisesTheAssetInTheObjectSlotWithTheWholeEvent()
		{
			var asset = Asset<AnimationGameEvent>();
			var go = new GameObject("animated");
			go.AddComponent<AnimationEventRouter>();
			var heard = Hear(go.AddComponent<AnimationGameEventListener>(), asset);
			// The event names its own asset in objectReferenceParameter, and the very same
			// AnimationEvent instance reaches the listener.
			var data = new AnimationEvent { stringParameter = "step", objectReferenceParameter = asset };

			go.SendMessage("RouteAnimationEvent", data);

			Assert.Same(data, Assert.Single(heard));
		}

		[Fact]
		public void AnimationEventRouterRaisesNothingWhenInactiveOrWithoutItsAsset()
		{
			var asset = Asset<AnimationGameEvent>();
			var go = new GameObject("animated");
			var router = go.AddComponent<AnimationEventRouter>();
			var heard = Hear(go.AddComponent<AnimationGameEventListener>(), asset);

			var console = Console(() =>
			{
				// A null event logs a warning, an event naming another asset type logs an error,
				// and an inactive router raises and logs nothing, so the output holds just two
				// lines.
				go.SendMessage("RouteAnimationEvent", null);
				go.SendMessage("RouteAnimationEvent", new AnimationEvent { objectReferenceParameter = Asset<VoidGameEvent>() });
				router.Active = false;
				go.SendMessage("RouteAnimationEvent", new AnimationEvent { objectReferenceParameter = asset });
			});

			Assert.Empty(heard);
			// Carriage returns are removed so the check holds whatever line ending the console
			// writes.
			Assert.Equal("Warning: Animation event had no Event Data.\nError: Animation event object is not an AnimationGameEvent.\n", console.Replace("\r", ""));
		}

		/// <summary>
		/// The state is 2 s long, so seconds are normalized time times two.
		/// </summary>
		private static AnimatorStateInfo At(float normalizedTime) => new AnimatorStateInfo { normalizedTime = normalizedTime, length = 2f };

		/// <summary>
		/// Time and NormalizedTime both get at, and TimeValue decides which one the behaviour
		/// reads.
		/// </summary>
		private static SMBTimedAnimationEvent Timed(AnimationGameEvent asset, string name, TimeValue timeValue, float at, bool repeatOnLoop = false, bool alwaysTrigger = false)
		{
			return new SMBTimedAnimationEvent
			{
				Event = asset,
				Scope = EventScope.GameObject,
				TimeValue = timeValue,
				Time = at,
				NormalizedTime = at,
				RepeatOnLoop = repeatOnLoop,
				AlwaysTrigger = alwaysTrigger,
				Parameters = { m_string = name }
			};
		}

		[Fact]
		public void StateEventsRaiseEnterThenTimedThenExitEntriesOnTheAnimatorsObject()
		{
			var asset = Asset<AnimationGameEvent>();
			var go = new GameObject("dancer");
			var animator = go.AddComponent<Animator>();
			var heard = Hear(go.AddComponent<AnimationGameEventListener>(), asset);
			var state = ScriptableObject.CreateInstance<StateMachineBehaviourEvent>();
			var muted = Timed(asset, "muted", TimeValue.Normalized, 0.1f);
			muted.Mute = true;
			state.OnEnter = new List<SMBAnimationEvent>
			{
				new SMBAnimationEvent { Event = asset, Scope = EventScope.GameObject, Parameters = { m_string = "enter", m_float = 1.5f, m_int = 3, m_objectReference = go } },
				new SMBAnimationEvent { Event = asset, Mute = true, Parameters = { m_string = "muted" } },
				new SMBAnimationEvent { Parameters = { m_string = "empty" } }
			};
			state.OnUpdate = new List<SMBTimedAnimationEvent>
			{
				Timed(asset, "seconds once", TimeValue.Seconds, 0.5f),
				Timed(asset, "normalized each loop", TimeValue.Normalized, 0.5f, repeatOnLoop: true),
				Timed(asset, "caught up", TimeValue.Normalized, 0.9f, repeatOnLoop: true, alwaysTrigger: true),
				muted
			};
			state.OnExit = new List<SMBAnimationEvent> { new SMBAnimationEvent { Event = asset, Scope = EventScope.GameObject, Parameters = { m_string = "exit" } } };

			state.OnStateEnter(animator, At(0f), 0);
			// Updates at 0.3, 0.6, 0.95 and 1.6 are 0.6, 1.2, 1.9 and 3.2 s.
			foreach (var normalizedTime in new[] { 0.3f, 0.6f, 0.95f, 1.6f })
			{
				state.OnStateUpdate(animator, At(normalizedTime), 0);
			}
			state.OnStateExit(animator, At(1.7f), 0);

			// seconds once passes 0.5 s at the 0.6 s update. normalized each loop passes 0.5 at
			// 1.2 s and again in the second loop at 3.2 s. caught up passes 0.9 at 1.9 s but
			// misses it in loop two, as 1.6 falls short of 1.9, so it fires at exit with 1.7 × 2 =
			// 3.4 s. muted never fires, and the exit entry carries time 0.
			Assert.Equal(new[] { "enter@0", "seconds once@0.6", "normalized each loop@1.2", "caught up@1.9", "normalized each loop@3.2", "caught up@3.4", "exit@0" },
				heard.Select(e => $"{e.stringParameter}@{e.time}"));
			Assert.Equal((1.5f, 3, (Object)go), (heard[0].floatParameter, heard[0].intParameter, heard[0].objectReferenceParameter));
		}

		[Fact]
		public void OnlyAlwaysTriggerEntriesMissedByTheUpdatesFireOnExit()
		{
			var asset = Asset<AnimationGameEvent>();
			var go = new GameObject("dancer");
			var animator = go.AddComponent<Animator>();
			var heard = Hear(go.AddComponent<AnimationGameEventListener>(), asset);
			var state = ScriptableObject.CreateInstance<StateMachineBehaviourEvent>();
			state.OnEnter = new List<SMBAnimationEvent>();
			state.OnExit = new List<SMBAnimationEvent>();
			state.OnUpdate = new List<SMBTimedAnimationEvent>
			{
				Timed(asset, "always", TimeValue.Normalized, 0.9f, alwaysTrigger: true),
				Timed(asset, "missed", TimeValue.Normalized, 0.9f),
				Timed(asset, "fired", TimeValue.Seconds, 0.5f, alwaysTrigger: true)
			};

			// Two identical passes give identical results, so entering the state again resets
			// which entries have fired.
			for (var pass = 0; pass < 2; pass++)
			{
				state.OnStateEnter(animator, At(0f), 0);
				state.OnStateUpdate(animator, At(0.5f), 0);
				state.OnStateExit(animator, At(0.8f), 0);
			}

			// fired passes 0.5 s at the 0.5 update, giving time 1 s, and is not repeated at exit.
			// always misses 0.9 and fires at exit with 0.8 × 2 = 1.6 s. missed lacks AlwaysTrigger
			// and never fires.
			Assert.Equal(new[] { "fired@1", "always@1.6", "fired@1", "always@1.6" }, heard.Select(e => $"{e.stringParameter}@{e.time}"));
		}

		/// <summary>
		/// Raises with GameObject scope on whatever object the director maps to spot.
		/// </summary>
		private static VoidSignal Signal(VoidGameEvent asset)
		{
			var signal = ScriptableObject.CreateInstance<VoidSignal>();
			signal.gameEvent = asset;
			signal.scope = EventScope.GameObject;
			signal.anchor.exposedName = new PropertyName("spot");
			return signal;
		}

		[Fact]
		public void SignalRoutersRaiseWithTheMarkersScopeAndTheAnchorFromTheDirectorAbove()
		{
			var stage = new GameObject("stage");
			var spot = new GameObject("spot");
			stage.AddComponent<PlayableDirector>().SetReferenceValue(new PropertyName("spot"), spot);
			// The routers sit two levels under stage, so the director is found further up the
			// hierarchy, not only on the direct parent.
			var routers = Child("routers", Child("rig", stage));
			var cue = Asset<VoidGameEvent>();
			var line = Asset<AnimationGameEvent>();
			var heardCue = Hear(spot.AddComponent<VoidGameEventListener>(), cue);
			var heardLine = Hear(spot.AddComponent<AnimationGameEventListener>(), line);
			var animationSignal = ScriptableObject.CreateInstance<AnimationSignal>();
			animationSignal.gameEvent = line;
			animationSignal.scope = EventScope.GameObject;
			animationSignal.anchor.exposedName = new PropertyName("spot");
			animationSignal.stringParameter = "cue";
			animationSignal.floatParameter = 0.5f;
			animationSignal.intParameter = 2;

			routers.AddComponent<VoidSignalRouter>().OnNotify(new Playable(), Signal(cue), null);
			routers.AddComponent<AnimationSignalRouter>().OnNotify(new Playable(), animationSignal, null);

			Assert.Single(heardCue);
			var raised = Assert.Single(heardLine);
			// The payload carries the marker's string, float and int, with the raised asset as its
			// object reference.
			Assert.Equal(("cue", 0.5f, 2, (Object)line), (raised.stringParameter, raised.floatParameter, raised.intParameter, raised.objectReferenceParameter));
		}

		[Fact]
		public void SignalRoutersSkipInactiveMarkersAndAnchorOnThemselvesWithoutADirector()
		{
			var cue = Asset<VoidGameEvent>();
			var go = new GameObject("no director");
			var heard = Hear(go.AddComponent<VoidGameEventListener>(), cue);
			var router = go.AddComponent<VoidSignalRouter>();
			var inactive = Signal(cue);
			// An inactive marker is ignored; with no director above, the anchor falls back to the
			// router's own object, where the listener is.
			inactive.active = false;

			router.OnNotify(new Playable(), inactive, null);
			Assert.Empty(heard);
			router.OnNotify(new Playable(), Signal(cue), null);
			Assert.Single(heard);
		}
	}
}
