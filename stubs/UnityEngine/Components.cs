// Stand-in for the Unity engine, not the engine itself: physics, animation, sound, UI and settings
// with only the members that the game's scripts call. There is no renderer and no sound: what plays
// or shows is recorded, and the art and clips are blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public Vector3 position
		{
			get => transform.position;
			set => transform.position = value;
		}

		public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force;
	}

	public enum ForceMode { VelocityChange }

	public class Animation : Component
	{
		public string playing;

		public void Play(string clip) => playing = clip;

		public void Stop(string clip)
		{
			if (playing == clip)
				playing = null;
		}
	}

	public class Animator : Component
	{
		public string state;

		public void Play(string stateName) => state = stateName;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool mute, isPlaying;

		public void Play() => isPlaying = true;
	}

	public class AudioClip : Object { }

	public class Sprite : Object { }

	public static class Application
	{
		public static int targetFrameRate;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class AsyncOperation { }

	/// <summary>
	/// Whole numbers kept in a file, so that a value lasts from one run to the next. PLAYERPREFS_FILE
	/// in the environment, or the file field, points it at another file.
	/// </summary>
	public static class PlayerPrefs
	{
		public static string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";

		static Dictionary<string, int> Read() => File.Exists(file)
			? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out var value) ? value : defaultValue;

		public static void SetInt(string key, int value)
		{
			var values = Read();
			values[key] = value;
			File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}
}

namespace UnityEngine.SceneManagement { }
