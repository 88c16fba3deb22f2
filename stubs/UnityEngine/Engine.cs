// Stand-in for the rest of Unity's engine that the game and its library call: Application, Debug,
// Time, Random, Input, PlayerPrefs (kept in a file), Resources and audio. There is no art or
// sound here, so Resources.Load gives a blank placeholder of the asked type, and a clip plays
// silently until it is stopped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		internal static bool quitting;

		public static void OpenURL(string url) { Console.WriteLine("url: " + url); }

		/// <summary>Ends the program once the current frame is over.</summary>
		public static void Quit() { quitting = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>From min up to, but not including, max.</summary>
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public enum KeyCode
	{
		Escape,
	}

	public static class Input
	{
		// Keys pressed in this frame; the device back key is Escape.
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	/// <summary>
	/// Saved key-value pairs, kept in PlayerPrefs.json in the folder that GAME_SAVE_DIR names, or
	/// beside the program.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath => Path.Combine(
			Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? AppContext.BaseDirectory, "PlayerPrefs.json");

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
						: new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void SetString(string key, string value) { Values[key] = value; }

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
		}

		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}

	public static class Resources
	{
		/// <summary>A blank placeholder named by its path: the game ships no art or sound.</summary>
		public static T Load<T>(string path) where T : Object, new()
		{
			return new T { name = path };
		}
	}

	public class AudioClip : Object
	{
	}

	public class Texture : Object
	{
	}

	public class TextAsset : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1f;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("sound: " + clip.name);
		}

		public void Stop() { isPlaying = false; }
	}
}
