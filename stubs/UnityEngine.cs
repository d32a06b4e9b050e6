// Stand-in for the engine (Unity), namespace UnityEngine: not the engine's code. It holds what the
// scripts in src/ call and what the engine's part (the example and the tests) needs: objects,
// components and their callbacks, coroutines, frame time and the console. No physics, rendering or
// animation playback; the host delivers those callbacks itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace Unity
{
}

namespace UnityEngine
{
	public class Object
	{
		private static int lastInstanceID;
		private readonly int instanceID = ++lastInstanceID;
		private bool destroyed;

		public virtual string name { get; set; }

		public int GetInstanceID() => instanceID;

		/// <summary>
		/// Runs the callbacks at once; afterwards the object compares equal to null.
		/// </summary>
		public static void Destroy(Object obj)
		{
			// Unity delays the actual destruction until after the current frame's update loop, but
			// this stub finishes it within the call.
			if (obj == null) return;
			obj.Destroying();
			obj.destroyed = true;
		}

		internal virtual void Destroying()
		{
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aIsNull = a is null || a.destroyed;
			bool bIsNull = b is null || b.destroyed;
			return aIsNull || bIsNull ? aIsNull && bIsNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>
		/// Unity's Equals also treats a destroyed object as equal to null, but this stub compares
		/// references only, so only the == and != operators see destruction.
		/// </summary>
		public override bool Equals(object other) => ReferenceEquals(this, other);

		public override int GetHashCode() => instanceID;
	}

	public sealed class GameObject : Object
	{
		private readonly List<Component> components = new List<Component>();
		internal Scene rootScene = SceneManager.GetActiveScene();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public Transform transform { get; }

		internal bool activeSelf { get; private set; } = true;

		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public Scene scene => transform.parent == null ? rootScene : transform.parent.gameObject.scene;

		/// <summary>
		/// On an active object Awake then OnEnable run before this returns; on an inactive one they
		/// wait for activation.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour behaviour && activeInHierarchy) behaviour.Activate(true);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (var component in components)
			{
				if (component is T found) return found;
			}
			return default;
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (wasActive != activeInHierarchy) Activate(!wasActive);
		}

		private void Activate(bool active)
		{
			foreach (var component in components.ToArray())
			{
				if (component is MonoBehaviour behaviour) behaviour.Activate(active);
			}
			for (var i = 0; i < transform.childCount; i++)
			{
				var child = transform.GetChild(i).gameObject;
				if (child.activeSelf) child.Activate(active);
			}
		}

		/// <summary>
		/// Calls the method of that name on every script of this object, with the value when it
		/// takes one.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var component in components.ToArray())
			{
				if (component is MonoBehaviour behaviour) behaviour.Call(methodName, value);
			}
		}

		internal void RemoveComponent(Component component) => components.Remove(component);

		internal override void Destroying()
		{
			while (transform.childCount > 0) Destroy(transform.GetChild(0).gameObject);
			foreach (var component in components.ToArray())
			{
				if (component != transform) Destroy(component);
			}
			transform.SetParent(null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal override void Destroying() => gameObject.RemoveComponent(this);
	}

	public class Transform : Component
	{
		private readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform parent)
		{
			this.parent?.children.Remove(this);
			this.parent = parent;
			parent?.children.Add(this);
		}
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (value == isEnabled) return;
				isEnabled = value;
				if (gameObject.activeInHierarchy) EnabledChanged(value);
			}
		}

		public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;

		internal virtual void EnabledChanged(bool enabled)
		{
		}
	}

	public class MonoBehaviour : Behaviour
	{
		private sealed class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float resumeTime;
		}

		private static readonly List<MonoBehaviour> notStarted = new List<MonoBehaviour>();
		private static readonly List<Routine> routines = new List<Routine>();
		private bool awoken;
		private bool started;

		/// <summary>
		/// Runs to the first yield now; the rest runs on the frame steps whose time reaches each
		/// WaitForSeconds. It ends when this object is deactivated or destroyed.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => MoveOn(new Routine { owner = this, steps = routine });

		private static void MoveOn(Routine routine)
		{
			if (!routine.steps.MoveNext()) return;
			routine.resumeTime = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0f);
			routines.Add(routine);
		}

		internal static void Step()
		{
			foreach (var behaviour in notStarted.ToArray())
			{
				if (behaviour == null) notStarted.Remove(behaviour);
				else if (behaviour.isActiveAndEnabled)
				{
					notStarted.Remove(behaviour);
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			foreach (var routine in routines.ToArray())
			{
				if (routine.owner == null || !routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
				else if (routine.resumeTime <= Time.time)
				{
					routines.Remove(routine);
					MoveOn(routine);
				}
			}
		}

		internal void Activate(bool active)
		{
			if (active && !awoken)
			{
				awoken = true;
				Call("Awake");
			}
			if (enabled) EnabledChanged(active);
		}

		internal override void EnabledChanged(bool enabled)
		{
			if (enabled && !started && !notStarted.Contains(this)) notStarted.Add(this);
			Call(enabled ? "OnEnable" : "OnDisable");
		}

		internal override void Destroying()
		{
			if (isActiveAndEnabled) Call("OnDisable");
			if (awoken) Call("OnDestroy");
			base.Destroying();
		}

		/// <summary>
		/// Finds the callback by name, private ones and those of base classes included, as the
		/// engine does, and passes the value when it takes a parameter.
		/// </summary>
		internal void Call(string method, object value = null)
		{
			for (var type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (var candidate in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (candidate.Name != method) continue;
					candidate.Invoke(this, BindingFlags.DoNotWrapExceptions, null, candidate.GetParameters().Length == 0 ? null : new[] { value }, null);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Stand-in only, not an engine class: the host calls Step once a frame.
	/// </summary>
	public static class EngineLoop
	{
		/// <summary>
		/// Advances the frame count and time, starts scripts not yet started and moves coroutines
		/// on.
		/// </summary>
		public static void Step(float deltaTime)
		{
			Time.frameCount++;
			Time.time += deltaTime;
			MonoBehaviour.Step();
		}
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// Unity's CreateInstance also runs the asset's Awake and OnEnable, but this stub only
		/// constructs it, so those callbacks never run.
		/// </summary>
		public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
	}

	public static class Time
	{
		public static int frameCount { get; internal set; }

		internal static float time;
	}

	public static class Application
	{
		/// <summary>
		/// This is always true here, while in Unity it is false in the editor outside play mode.
		/// </summary>
		public static bool isPlaying => true;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);

		/// <summary>
		/// The context object is ignored, while Unity uses it to highlight that object in the
		/// editor.
		/// </summary>
		public static void Log(object message, Object context) => Console.WriteLine(message);

		/// <summary>
		/// Unity logs this with a warning or error type, while this stub and LogError only add a
		/// text prefix to the console line.
		/// </summary>
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class AnimationEvent
	{
		public float time;
		public string stringParameter;
		public float floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime;
		public float length;
	}

	public class Animator : Behaviour
	{
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}
	}

	public class Renderer : Component
	{
	}

	public class Collider2D : Behaviour
	{
	}

	public class Collision2D
	{
		/// <summary>
		/// The other object in the contact.
		/// </summary>
		public GameObject gameObject { get; set; }
	}

	public struct PropertyName
	{
		private readonly string id;

		public PropertyName(string name)
		{
			id = name;
		}
	}

	public interface IExposedPropertyTable
	{
		Object GetReferenceValue(PropertyName id, out bool idValid);
	}

	public struct ExposedReference<T> where T : Object
	{
		public PropertyName exposedName;

		/// <summary>
		/// Unity falls back to the reference's default value when the id is not in the table, but
		/// this stub has no default and ignores idValid, so it gives null instead.
		/// </summary>
		public T Resolve(IExposedPropertyTable resolver) => resolver.GetReferenceValue(exposedName, out _) as T;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CreateAssetMenuAttribute : Attribute
	{
		public string fileName { get; set; }
		public string menuName { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent)
		{
		}
	}
}
