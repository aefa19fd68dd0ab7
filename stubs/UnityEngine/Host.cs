// Stand-in for the Unity engine, not the engine itself: the scene's objects and the life cycle that
// Unity runs on them, with the calls that the host (the engine's part, in example/) makes: Load once
// the scene is built, Frame for each frame, Collide for a collision, Reset for a new scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool loaded;
		static double clock;

		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			loaded = false;
			clock = Time.time = Time.deltaTime = 0;
			Input.Clear();
		}

		/// <summary>
		/// Every object of the scene exists with its fields set: Awake and OnEnable for each active one.
		/// </summary>
		public static void Load()
		{
			loaded = true;
			foreach (var gameObject in objects.ToList())
				if (gameObject.activeSelf)
					Wake(gameObject);
		}

		internal static void Wake(GameObject gameObject)
		{
			foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				if (!behaviour.awoken)
				{
					behaviour.awoken = true;
					Send(behaviour, "Awake");
				}
				if (behaviour.enabled)
					Send(behaviour, "OnEnable");
			}
		}

		/// <summary>
		/// One frame: Start where it is due, the bodies' motion, Update, then the coroutines whose wait
		/// is over. The input that the host set applies to this frame only.
		/// </summary>
		public static void Frame(float seconds)
		{
			clock += seconds;
			Time.time = (float)clock;
			Time.deltaTime = seconds;
			var active = objects.Where(o => o.activeSelf).ToList();
			var behaviours = active.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
			foreach (var behaviour in behaviours.Where(b => !b.startCalled))
			{
				behaviour.startCalled = true;
				Send(behaviour, "Start");
			}
			foreach (var body in active.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null))
				body.position = body.position + body.velocity * seconds;
			foreach (var behaviour in behaviours.Where(b => b.enabled && b.gameObject.activeSelf))
				Send(behaviour, "Update");
			foreach (var coroutine in coroutines.ToList())
			{
				if (coroutine.stopped || !coroutine.owner.gameObject.activeSelf)
					coroutines.Remove(coroutine);
				else if (clock >= coroutine.resumeAt - 1e-4)
					Step(coroutine);
			}
			Input.Clear();
		}

		/// <summary>
		/// OnCollisionEnter or OnCollisionExit for every behaviour of the body, enabled or not.
		/// </summary>
		public static void Collide(GameObject body, GameObject other, bool enter)
		{
			foreach (var behaviour in body.components.OfType<MonoBehaviour>().ToList())
				Send(behaviour, enter ? "OnCollisionEnter" : "OnCollisionExit", new Collision { gameObject = other });
		}

		internal static void Run(Coroutine coroutine)
		{
			coroutines.Add(coroutine);
			Step(coroutine);
		}

		static void Step(Coroutine coroutine)
		{
			if (coroutine.routine.MoveNext() && !coroutine.stopped)
				coroutine.resumeAt = clock + ((coroutine.routine.Current as WaitForSeconds)?.seconds ?? 0);
			else
				coroutines.Remove(coroutine);
		}

		static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
		{
			var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : arguments, null);
		}
	}

	class Coroutine
	{
		public MonoBehaviour owner;
		public string name;
		public IEnumerator routine;
		public double resumeAt;
		public bool stopped;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);

		internal static void Clear()
		{
			touches = new Touch[0];
			keysDown.Clear();
			keysUp.Clear();
		}
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum TouchPhase { Began, Moved, Ended }

	public enum KeyCode { LeftArrow, RightArrow }
}
