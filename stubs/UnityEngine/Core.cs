// Stands in for the Unity engine: objects, components, scripts, coroutines and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }

		public void SendMessage(string methodName, object value) {
			gameObject.SendMessage(methodName, value);
		}
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public class GameObject : Object {
		public bool active = true;
		public readonly List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.name = name;
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component component in components)
				if (component is T found) return found;
			return null;
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public void SetActiveRecursively(bool state) {
			// Sets only this object's flag, while Unity's SetActiveRecursively also sets all its
			// children; objects here have none.
			active = state;
			Console.WriteLine("[scene] " + name + (state ? " active" : " inactive"));
		}

		// Calls the method on every component of this object that has it, as the engine does.
		public void SendMessage(string methodName, object value) {
			// If no component on the object has the method, nothing happens here, while Unity's
			// default SendMessage logs an error when it finds no receiver.
			foreach (Component component in components.ToArray()) {
				MethodInfo method = component.GetType().GetMethod(methodName, Engine.Methods);
				if (method != null)
					method.Invoke(component, method.GetParameters().Length == 1 ? new[] { value } : null);
			}
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public static void print(object message) {
			Console.WriteLine(message);
		}

		// The first step runs at once; the rest as its yields allow, after the frame's updates.
		public void StartCoroutine(IEnumerator routine) {
			Engine.Resume(routine);
		}
	}

	public class WaitForSeconds {
		public readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	// The host side of the stand-in: the scene's objects and the frame loop.
	public static class Engine {
		internal const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		public static readonly List<GameObject> objects = new List<GameObject>();
		static List<KeyValuePair<float, IEnumerator>> waiting = new List<KeyValuePair<float, IEnumerator>>();

		public static void Reset() {
			objects.Clear();
			waiting.Clear();
			Time.time = Time.deltaTime = 0;
			Input.pressed = false;
			Microphone.End(null);
			Microphone.Hear(0, 0);
			Application.platform = default(RuntimePlatform);
		}

		internal static void Resume(IEnumerator routine) {
			if (!routine.MoveNext()) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			waiting.Add(new KeyValuePair<float, IEnumerator>(wait == null ? Time.time : Time.time + wait.seconds, routine));
		}

		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Microphone.Advance();
			foreach (GameObject gameObject in objects.ToArray()) {
				if (!gameObject.active) continue;
				foreach (Component component in gameObject.components.ToArray()) {
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour == null) continue;
					if (!behaviour.started) {
						behaviour.started = true;
						Call(behaviour, "Start");
					}
					Call(behaviour, "Update");
				}
			}
			List<KeyValuePair<float, IEnumerator>> due = waiting.FindAll(entry => entry.Key < Time.time);
			waiting.RemoveAll(entry => entry.Key < Time.time);
			foreach (KeyValuePair<float, IEnumerator> entry in due)
				Resume(entry.Value);
		}

		static void Call(MonoBehaviour behaviour, string methodName) {
			// A Start that returns IEnumerator is only called here, so its body never runs, while
			// Unity runs such a Start as a coroutine.
			MethodInfo method = behaviour.GetType().GetMethod(methodName, Methods, null, Type.EmptyTypes, null);
			if (method != null) method.Invoke(behaviour, null);
		}
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}

		public static float Range(float min, float max) {
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Mathf {
		public static float Abs(float value) {
			return Math.Abs(value);
		}

		public static float Max(float a, float b) {
			return Math.Max(a, b);
		}

		public static int RoundToInt(float value) {
			return (int)Math.Round(value);
		}

		public static float Log10(float value) {
			return (float)Math.Log10(value);
		}
	}

	public enum RuntimePlatform {
		OSXEditor,
		IPhonePlayer,
		Android
	}

	public static class Application {
		public static RuntimePlatform platform;

		public static void OpenURL(string url) {
			Console.WriteLine("[url] " + url);
		}
	}
}
