// Stand-in for the Unity engine (outside code, not rebuilt): only the members the game's scripts, LuaBinder and
// the example call. An Object that Destroy took is equal to null and false, as in the engine.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		bool destroyed;

		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			if (obj is Component component)
				component.gameObject.components.Remove(component);
		}

		public static implicit operator bool(Object obj)
		{
			return obj != null;
		}

		public static bool operator ==(Object left, Object right)
		{
			bool leftNull = left is null || left.destroyed, rightNull = right is null || right.destroyed;
			return leftNull || rightNull ? leftNull && rightNull : ReferenceEquals(left, right);
		}

		public static bool operator !=(Object left, Object right)
		{
			return !(left == right);
		}

		public override bool Equals(object other)
		{
			return other is Object obj && this == obj;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public sealed class GameObject : Object
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			scene.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		/// <summary>Adds the component, then runs its Awake and Start, as the engine does before the first frame.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			SendMessage(component, "Awake");
			SendMessage(component, "Start");
			return component;
		}

		public T GetComponent<T>()
		{
			return (T)(object)components.Find(c => c is T);
		}

		/// <summary>Not the engine's API: the host lets one frame pass, calling Update on each active object's components.</summary>
		public static void RunFrame()
		{
			foreach (GameObject go in scene.ToArray())
				if (go.activeSelf)
					foreach (Component component in go.components.ToArray())
						SendMessage(component, "Update");
		}

		static void SendMessage(Component component, string method)
		{
			component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(component, null);
		}
	}

	public class TextAsset : Object
	{
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine(message);
		}
	}
}

namespace UnityEngine.UI
{
}
