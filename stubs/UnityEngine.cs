// A plain stand-in for the Unity engine, which can't be had here: only what the plug-in calls,
// and enough for a program to play the engine's part (build a GameObject, send it Start).
namespace UnityEngine
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;

	public class Object {

		// The stand-in loads no scenes, so every object stays as it is.
		public static void DontDestroyOnLoad (Object target) {
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }

		public T[] GetComponents<T> () {
			return gameObject.GetComponents<T>();
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
	}

	public class GameObject : Object {

		private readonly List<Component> m_components = new List<Component>();

		public GameObject (string name) {
		}

		public T[] GetComponents<T> () {
			return m_components.OfType<T>().ToArray();
		}

		// Adds first each component that T's RequireComponent names and the object lacks, then wakes the new one.
		public T AddComponent<T> () where T : Component {
			return (T) AddComponent(typeof(T));
		}

		private Component AddComponent (Type type) {
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (!m_components.Any(require.m_required.IsInstanceOfType)) {
					AddComponent(require.m_required);
				}
			}
			Component component = (Component) Activator.CreateInstance(type);
			component.gameObject = this;
			m_components.Add(component);
			Call(component, "Awake");
			return component;
		}

		// Calls the method on each component that has it, as the engine calls Start before the first frame.
		public void SendMessage (string methodName) {
			foreach (Component component in m_components.ToArray()) {
				Call(component, methodName);
			}
		}

		private static void Call (Component component, string methodName) {
			MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null) {
				method.Invoke(component, null);
			}
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute {

		internal readonly Type m_required;

		public RequireComponent (Type requiredComponent) {
			m_required = requiredComponent;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute {

		public HeaderAttribute (string header) {
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute {

		public SpaceAttribute (float height) {
		}
	}

	public class WaitForSeconds {

		public WaitForSeconds (float seconds) {
		}
	}

	public static class Screen {

		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Debug {

		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}
}
