using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TORRIREX.Events;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

// The listener caches, the frame counter and the scenes are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TORRIREX.Events.Tests
{
	/// <summary>
	/// What the engine and its inspector do for the tests.
	/// </summary>
	internal static class Engine
	{
		public static E Asset<E>() where E : ScriptableObject, new()
		{
			var asset = ScriptableObject.CreateInstance<E>();
			asset.name = typeof(E).Name;
			return asset;
		}

		public static GameObject Child(string name, GameObject parent)
		{
			var go = new GameObject(name);
			go.transform.SetParent(parent.transform);
			return go;
		}

		/// <summary>
		/// Gives the listener its asset and an inspector response that records each payload, and
		/// the listener's object name into order.
		/// </summary>
		public static List<T> Hear<T, E>(GameEventListener<T, E> listener, E asset, List<string> order = null) where E : GameEvent<T>
		{
			var heard = new List<T>();
			var field = listener.GetType().GetField("EventResponse");
			var response = (UnityEvent<T>)Activator.CreateInstance(field.FieldType);
			response.AddListener(payload =>
			{
				heard.Add(payload);
				order?.Add(listener.name);
			});
			field.SetValue(listener, response);
			listener.SetGameEvent(asset);
			return heard;
		}

		/// <summary>
		/// Writes a serialized field the way scene loading does.
		/// </summary>
		public static void Serialize(object component, string field, object value)
		{
			component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
		}

		public static string Console(Action run)
		{
			var before = System.Console.Out;
			var written = new StringWriter();
			System.Console.SetOut(written);
			try
			{
				run();
			}
			finally
			{
				System.Console.SetOut(before);
			}
			return written.ToString();
		}
	}
}
