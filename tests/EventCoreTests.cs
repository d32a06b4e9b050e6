/*
 * Tests the core of the event system: that each listener type gets its payload, and how scene and
 * hierarchy scopes choose listeners. It also covers stopping propagation, once-per-frame dropping
 * with its log lines, and delayed raises. Further tests cover delegate listeners added and
 * removed, and how disabling, deactivating, destroying and rebinding change who hears, plus what a
 * trigger raises. Each test builds fresh assets and objects with the Engine helpers, records what
 * arrives and compares exact sequences, so the order of raises and frame steps is part of what is
 * checked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static TORRIREX.Events.Tests.Engine;

namespace TORRIREX.Events.Tests
{
	public class EventCoreTests
	{
		/// <summary>
		/// A fresh asset per call keeps the listeners that share one object from hearing each
		/// other's raises; exactly one payload, equal to the one sent, must arrive.
		/// </summary>
		private static void RaisesTo<T, E>(GameEventListener<T, E> listener, T payload, Action<E, T> raise) where E : GameEvent<T>, new()
		{
			var asset = Asset<E>();
			var heard = Hear(listener, asset);
			raise(asset, payload);
			Assert.Equal(new[] { payload }, heard);
		}

		[Fact]
		public void GlobalRaiseReachesEachListenerTypeWithItsPayload()
		{
			var go = new GameObject("listens");
			var other = new GameObject("other");
			// Some types are raised through the full overload with a null sender and Global scope,
			// others through the one-argument form, and both forms must reach the listener.
			RaisesTo(go.AddComponent<VoidGameEventListener>(), new Void(), (e, p) => e.Raise(null, EventScope.Global, p));
			RaisesTo(go.AddComponent<BooleanGameEventListener>(), true, (e, p) => e.Raise(p));
			RaisesTo(go.AddComponent<FloatGameEventListener>(), 1.5f, (e, p) => e.Raise(p));
			RaisesTo(go.AddComponent<IntegerGameEventListener>(), 7, (e, p) => e.Raise(p));
			RaisesTo(go.AddComponent<StringGameEventListener>(), "text", (e, p) => e.Raise(null, EventScope.Global, p));
			RaisesTo(go.AddComponent<GameObjectGameEventListener>(), other, (e, p) => e.Raise(p));
			RaisesTo(go.AddComponent<ObjectGameEventListener>(), other, (e, p) => e.Raise(p));
			RaisesTo(go.AddComponent<SystemObjectGameEventListener>(), "boxed", (e, p) => e.Raise(p));
			RaisesTo(go.AddComponent<ScriptableObjectGameEventListener>(), Asset<VoidGameEvent>(), (e, p) => e.Raise(null, EventScope.Global, p));
			RaisesTo(go.AddComponent<AnimationGameEventListener>(), new AnimationEvent(), (e, p) => e.Raise(null, EventScope.Global, p));
			RaisesTo(go.AddComponent<RendererVisibilityGameEventListener>(), new RendererVisibility { renderer = other.AddComponent<Renderer>(), visible = true }, (e, p) => e.Raise(null, EventScope.Global, p));
			RaisesTo(go.AddComponent<Rigidbody2DInteractionGameEventListener>(), new Rigidbody2DInteraction { isCollision = true }, (e, p) => e.Raise(null, EventScope.Global, p));
		}

		[Fact]
		public void SceneScopeTakesTheAnchorsSceneThenTheSendersThenTheActiveOne()
		{
			var asset = Asset<IntegerGameEvent>();
			var inActive = new GameObject("inActive").AddComponent<IntegerGameEventListener>();
			var inOther = new GameObject("inOther").AddComponent<IntegerGameEventListener>();
			// Creates a scene named Other for one listener, while the other listener stays in the
			// active scene.
			SceneManager.MoveGameObjectToScene(inOther.gameObject, SceneManager.CreateScene("Other"));
			var heardInActive = Hear(inActive, asset);
			var heardInOther = Hear(inOther, asset);

			// Worked case: raise 1 has its sender in the active scene but its anchor in Other, so
			// Other hears. Raise 2 has no anchor, so the sender's scene, Other, hears. Raise 3 has
			// neither, so the active scene hears. That gives 3 only for inActive and 1, 2 for
			// inOther.
			asset.Raise(inActive, EventScope.Scene, 1, inOther.gameObject);
			asset.Raise(inOther, EventScope.Scene, 2);
			asset.Raise(null, EventScope.Scene, 3);

			Assert.Equal(new[] { 3 }, heardInActive);
			Assert.Equal(new[] { 1, 2 }, heardInOther);
		}

		[Fact]
		public void HierarchyScopesWalkFromTheAnchorAndStopWhenAsked()
		{
			// root ─ a ─ a1 ─ a1x
			//      │   └ a2
			//      └ b
			var root = new GameObject("root");
			var a = Child("a", root);
			var a1 = Child("a1", a);
			var a1x = Child("a1x", a1);
			Child("a2", a);
			Child("b", root);
			var asset = Asset<IntegerGameEvent>();
			var order = new List<string>();
			var listeners = new Dictionary<string, IntegerGameEventListener>();
			// GetChild(1) of a is a2 and of root is b, so every object in the tree gets a listener
			// on the same asset.
			foreach (var go in new[] { root, a, a1, a1x, a.transform.GetChild(1).gameObject, root.transform.GetChild(1).gameObject })
			{
				listeners[go.name] = go.AddComponent<IntegerGameEventListener>();
				Hear(listeners[go.name], asset, order);
			}
			// This second listener on a is bound to another asset and must never show up, so a
			// appears at most once per walk.
			Hear(a.AddComponent<IntegerGameEventListener>(), Asset<IntegerGameEvent>(), order);

			// Clears the record, raises 0 with the given scope, anchor and sender, and returns
			// listener names in the order they heard.
			string[] Walk(EventScope scope, GameObject anchor, MonoBehaviour sender = null)
			{
				order.Clear();
				asset.Raise(sender, scope, 0, anchor);
				return order.ToArray();
			}

			Assert.Equal(new[] { "a" }, Walk(EventScope.GameObject, a));
			Assert.Equal(new[] { "a", "root" }, Walk(EventScope.Parents, a));
			// With no anchor, the walk starts at the sender's object a1 and then climbs through
			// its parents.
			Assert.Equal(new[] { "a1", "a", "root" }, Walk(EventScope.Parents, null, listeners["a1"]));
			// Childs stops at direct children, while Descendants goes depth first, taking a1x
			// before a2.
			Assert.Equal(new[] { "a", "a1", "a2" }, Walk(EventScope.Childs, a));
			Assert.Equal(new[] { "a", "a1", "a1x", "a2" }, Walk(EventScope.Descendants, a));
			// Silbings is used as it stands; a root object has no siblings, even though other root
			// objects exist.
			Assert.Equal(new[] { "b" }, Walk(EventScope.Silbings, a));
			Assert.Empty(Walk(EventScope.Silbings, root));
			// The anchor comes first, then its siblings, then its descendants in depth-first
			// order.
			Assert.Equal(new[] { "a", "b", "a1", "a1x", "a2" }, Walk(EventScope.SiblingsAndDescendants, a));

			// StopPropagation on a1 ends the walk after a1 hears, so a1x and a2 are skipped; it is
			// reset before the next check.
			listeners["a1"].StopPropagation = true;
			Assert.Equal(new[] { "a", "a1" }, Walk(EventScope.Descendants, a));
			listeners["a1"].StopPropagation = false;
			// A delegate returning true stops the walk the same way, after a1x, so a2 is left out.
			asset.AddListener(a1x, (context, payload) => true);
			Assert.Equal(new[] { "a", "a1", "a1x" }, Walk(EventScope.Descendants, a));
			// A listener raising the event again mid-walk leaves the rest of the walk to run.
			asset.AddListener(a, (context, payload) =>
			{
				asset.Raise(null, EventScope.GameObject, 1, listeners["b"].gameObject);
				return false;
			});
			// b is recorded before a, so on a the added delegate runs before the recorded
			// response; the delegate on a1x still ends the outer walk.
			Assert.Equal(new[] { "b", "a", "a1", "a1x" }, Walk(EventScope.Descendants, a));
		}

		[Fact]
		public void OnePerFrameDropsASecondRaiseAndLogEventsWritesItsLines()
		{
			var asset = Asset<IntegerGameEvent>();
			// With OnePerFrame, the raise of 2 lands in the same frame as 1 and is dropped; after
			// a 0.25 s step, 3 gets through.
			asset.OnePerFrame = true;
			asset.LogEvents = true;
			List<int> heard = null;
			// Output is captured around registration too, so the registration line is logged; the
			// expected texts are matched exactly as written, spelling included.
			var console = Console(() =>
			{
				heard = Hear(new GameObject("logged").AddComponent<IntegerGameEventListener>(), asset);
				asset.Raise(1);
				asset.Raise(2);
				EngineLoop.Step(0.25f);
				asset.Raise(3);
			});

			Assert.Equal(new[] { 1, 3 }, heard);
			Assert.Contains("IntegerGameEvent registered listener logged. Count: 1", console);
			Assert.Contains("● Raised IntegerGameEvent with scope Global from null", console);
			Assert.Contains("└─── IntegerGameEvent recieved in logged. Continue event propagation.", console);
			Assert.Contains("Skipped raising IntegerGameEvent, it was already raised this frame.", console);
		}

		[Fact]
		public void RaiseDelayedRaisesOnceAfterTheDelay()
		{
			var asset = Asset<IntegerGameEvent>();
			var listener = new GameObject("waits").AddComponent<IntegerGameEventListener>();
			var heard = Hear(listener, asset);

			asset.RaiseDelayed(listener, EventScope.GameObject, 7, 0.5f);
			// Checked after 0.25 s, when nothing has arrived, and after 0.75 s, when 7 has arrived
			// exactly once.
			EngineLoop.Step(0.25f);
			Assert.Empty(heard);
			EngineLoop.Step(0.25f);
			EngineLoop.Step(0.25f);
			Assert.Equal(new[] { 7 }, heard);
		}

		[Fact]
		public void AddListenerAddsOrReusesTheListenerAndRemoveListenerDetaches()
		{
			var asset = Asset<IntegerGameEvent>();
			var go = new GameObject("subscriber");
			var calls = new List<string>();
			// Each delegate returns false so propagation continues, and records the payload and
			// the context's scope.
			Func<Context, int, bool> first = (context, payload) =>
			{
				calls.Add($"first {payload} {context.scope}");
				return false;
			};
			Func<Context, int, bool> second = (context, payload) =>
			{
				calls.Add($"second {payload} {context.scope}");
				return false;
			};

			// On an object with no listener, AddListener adds an IntegerGameEventListener bound to
			// this asset; given that listener as a MonoBehaviour, it adds to the same one.
			var added = asset.AddListener(go, first);
			Assert.IsType<IntegerGameEventListener>(added);
			Assert.Same(asset, added.getGameEvent());
			Assert.Same(added, asset.AddListener((MonoBehaviour)added, second));
			// The global raise of 1 calls both delegates. After first is removed, the raise of 2
			// with the listener as sender calls only second, and removal from an object with no
			// listener returns null.
			asset.Raise(1);
			Assert.Same(added, asset.RemoveListener(go, first));
			asset.Raise((MonoBehaviour)added, EventScope.GameObject, 2);
			Assert.Null(asset.RemoveListener(new GameObject("none"), first));

			Assert.Equal(new[] { "first 1 Global", "second 1 Global", "second 2 GameObject" }, calls);
		}

		[Fact]
		public void DisabledOrDestroyedListenersStopHearingAndSettingTheEventMovesTheRegistration()
		{
			var asset = Asset<IntegerGameEvent>();
			var other = Asset<IntegerGameEvent>();
			var go = new GameObject("listener");
			var listener = go.AddComponent<IntegerGameEventListener>();
			var heard = Hear(listener, asset);

			// Trace: 1 is heard, 2 is missed while disabled and 3 while inactive, and 4 is heard.
			// After setGameEvent(other), 5 on asset is missed and 6 on other is heard. After
			// SetGameEvent(asset), 7 on other is missed and 8 is heard, and after Destroy, 9 is
			// missed.
			asset.Raise(1);
			listener.enabled = false;
			asset.Raise(2);
			listener.enabled = true;
			go.SetActive(false);
			asset.Raise(3);
			go.SetActive(true);
			asset.Raise(4);
			listener.setGameEvent(other);
			asset.Raise(5);
			other.Raise(6);
			listener.SetGameEvent(asset);
			other.Raise(7);
			asset.Raise(listener, EventScope.GameObject, 8);
			UnityEngine.Object.Destroy(go);
			asset.Raise(9);

			Assert.Equal(new[] { 1, 4, 6, 8 }, heard);

			// A listener that deactivates two others during a raise is heard once, and they are not.
			var quit = Asset<IntegerGameEvent>();
			var order = new List<string>();
			var hud = new GameObject("hud");
			Hear(Child("score", hud).AddComponent<IntegerGameEventListener>(), quit, order);
			Hear(Child("lives", hud).AddComponent<IntegerGameEventListener>(), quit, order);
			var menu = new GameObject("menu").AddComponent<IntegerGameEventListener>();
			Hear(menu, quit, order);
			// Menu's delegate deactivates hud during the raise; score and lives, now inactive, are
			// not called, and menu is heard once.
			quit.AddListener(menu, (context, payload) =>
			{
				hud.SetActive(false);
				return false;
			});
			quit.Raise(0);
			Assert.Equal(new[] { "menu" }, order);
		}

		[Fact]
		public void DisablingAListenerWithNoEventTakesItOutOfTheCache()
		{
			var asset = Asset<IntegerGameEvent>();
			var go = new GameObject("late");
			var listener = go.AddComponent<IntegerGameEventListener>();
			// After an enable and disable cycle with no event bound, the later raise anchored on
			// go must still arrive exactly once.
			listener.enabled = false;
			listener.enabled = true;
			var heard = Hear(listener, asset);

			asset.Raise(listener, EventScope.GameObject, 5, go);

			Assert.Equal(new[] { 5 }, heard);
		}

		[Fact]
		public void EveryDelegateOfAListenerRunsWhenOneStopsPropagation()
		{
			var asset = Asset<IntegerGameEvent>();
			var parent = new GameObject("parent");
			var child = Child("child", parent);
			var heardByParent = Hear(parent.AddComponent<IntegerGameEventListener>(), asset);
			var calls = new List<string>();
			// The first delegate on child returns true, yet the second still runs; only the walk
			// up to the parent is stopped.
			asset.AddListener(child, (context, payload) =>
			{
				calls.Add("stops");
				return true;
			});
			asset.AddListener(child, (context, payload) =>
			{
				calls.Add("second");
				return false;
			});

			asset.Raise(null, EventScope.Parents, 1, child);

			Assert.Equal(new[] { "stops", "second" }, calls);
			Assert.Empty(heardByParent);
		}

		[Fact]
		public void TriggerRaisesAsSenderAndAnchorOnCallsAndCallbacks()
		{
			var asset = Asset<IntegerGameEvent>();
			var other = Asset<IntegerGameEvent>();
			var go = new GameObject("trigger");
			// go starts inactive so the trigger's fields are set before activation fires its
			// enable callback.
			go.SetActive(false);
			var listener = go.AddComponent<IntegerGameEventListener>();
			var heard = Hear(listener, asset);
			// A second listener on the same object hears other, which TriggerEvent raises with the
			// trigger's payload 3.
			var heardOther = Hear(go.AddComponent<IntegerGameEventListener>(), other);
			var trigger = go.AddComponent<IntegerGameEventTrigger>();
			Serialize(trigger, "gameEvent", asset);
			Serialize(trigger, "payload", 3);
			Serialize(trigger, "scope", EventScope.GameObject);
			trigger.TriggerOnEnable = true;
			trigger.TriggerOnStart = true;
			trigger.TriggerOnDisable = true;
			go.SetActive(true);
			var senders = new List<MonoBehaviour>();
			// Added after activation, this delegate misses the enable raise and counts the
			// remaining six raises sent by the trigger.
			asset.AddListener(go, (context, payload) =>
			{
				senders.Add(context.sender);
				return false;
			});
			EngineLoop.Step(0.25f);
			trigger.Trigger();
			trigger.Trigger(8);
			trigger.TriggerEvent(other);
			trigger.TriggerDelayed(0.5f);
			trigger.TriggerDelayed(9, 0.25f);
			EngineLoop.Step(0.25f);
			EngineLoop.Step(0.25f);
			trigger.enabled = false;

			// Trace: 3 on enable, 3 on start during the first step, 3 from Trigger and 8 from
			// Trigger(8). Then 9 when its 0.25 s delay passes, 3 when the 0.5 s delay passes, and
			// 3 on disable.
			Assert.Equal(new[] { 3, 3, 3, 8, 9, 3, 3 }, heard);
			Assert.Equal(new[] { 3 }, heardOther);
			Assert.Equal(6, senders.FindAll(sender => sender == trigger).Count);
		}
	}
}
