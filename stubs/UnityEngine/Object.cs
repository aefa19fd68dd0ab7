// Stand-in for the Unity engine, not the engine itself: objects, components and behaviours, with
// only the members that the game's scripts call. Host.cs runs their life cycle.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// A copy of the prefab in the scene: its name, tag, position and components.
		/// </summary>
		public static GameObject Instantiate(GameObject original)
		{
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.transform.position = original.transform.position;
			foreach (var component in original.components.Where(c => !(c is Transform)))
				copy.components.Add(component.CopyTo(copy));
			copy.SetActive(original.activeSelf);
			if (Host.loaded && copy.activeSelf)
				Host.Wake(copy);
			return copy;
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = Instantiate(original);
			copy.transform.position = position;
			return copy;
		}

		/// <summary>
		/// Takes the object out of the scene.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject gameObject)
				Host.objects.Remove(gameObject);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public GameObject gameObject => this;

		public bool activeSelf { get; private set; } = true;

		/// <summary>
		/// Awake (the first time) and OnEnable run on every activation once the scene is loaded.
		/// </summary>
		public void SetActive(bool value)
		{
			bool activating = value && !activeSelf;
			activeSelf = value;
			if (activating && Host.loaded)
				Host.Wake(this);
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		internal Component CopyTo(GameObject owner)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;

		public Vector3 forward => Vector3.forward;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, startCalled;

		public void StartCoroutine(IEnumerator routine) => Host.Run(new Coroutine { owner = this, routine = routine });

		public void StartCoroutine(string methodName)
		{
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Host.Run(new Coroutine { owner = this, name = methodName, routine = (IEnumerator)method.Invoke(this, null) });
		}

		public void StopCoroutine(string methodName)
		{
			foreach (var coroutine in Host.coroutines.Where(c => c.owner == this && c.name == methodName))
				coroutine.stopped = true;
		}
	}
}
