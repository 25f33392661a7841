// Stand-in for the Unity engine: Time, Input, Screen, Application, Debug, Random, PlayerPrefs,
// Resources and the attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>The length of one frame in seconds, set by the host.</summary>
		public static float FrameStep = 1f / 30f;
		public static float timeScale = 1f;
		public static float time { get; private set; }
		/// <summary>
		/// deltaTime is the host's fixed FrameStep times timeScale, so every frame has the same
		/// length. Unity measures it from the real time the last frame took.
		/// </summary>
		public static float deltaTime { get { return FrameStep * timeScale; } }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			frameCount++;
			time += deltaTime;
			// This grows by FrameStep each frame, whatever timeScale is, rather than following the
			// wall clock as Unity's realtimeSinceStartup does. At the default step of 1/30 s, 90
			// frames make 3 seconds.
			realtimeSinceStartup += FrameStep;
		}

		internal static void Reset() { time = 0f; realtimeSinceStartup = 0f; frameCount = 0; timeScale = 1f; }
	}

	public enum KeyCode { None, Escape, Return, Space }

	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		/// <summary>The host presses a key; GetKeyDown sees it during the next frame.</summary>
		public static void PressKey(KeyCode key) { down.Add(key); }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		internal static void EndFrame() { down.Clear(); }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		static readonly string dataFolder = Path.Combine(Path.GetTempPath(), "engkanto-data");
		/// <summary>The project's data folder; as in Unity, it always exists.</summary>
		public static string dataPath { get { Directory.CreateDirectory(dataFolder); return dataFolder; } }
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "engkanto-prefs");
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName { get; internal set; }
		public static bool isPlaying { get { return true; } }

		public static void LoadLevel(string name) { Player.RequestLevel(name); }

		public static void Quit() { Player.Quit(); }
	}

	public static class Debug
	{
		/// <summary>Errors and exceptions logged during the run, for the host and tests to read.</summary>
		public static readonly List<string> Errors = new List<string>();
		public static bool Quiet;

		public static void Log(object message) { if (!Quiet) Console.WriteLine(message); }

		public static void LogWarning(object message) { if (!Quiet) Console.WriteLine("Warning: " + message); }

		public static void LogError(object message)
		{
			Errors.Add(Convert.ToString(message));
			Console.Error.WriteLine("Error: " + message);
		}

		public static void LogException(Exception e)
		{
			Errors.Add(e.ToString());
			Console.Error.WriteLine("Exception: " + e);
		}
	}

	public static class Random
	{
		static System.Random rng = new System.Random(0);
		static int seedValue;

		public static int seed { get { return seedValue; } set { seedValue = value; rng = new System.Random(value); } }

		public static float value { get { return (float)rng.NextDouble(); } }

		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned here, while Unity documents
		/// max as inclusive for the float Range.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.x * v.x + v.y * v.y + v.z * v.z > 1f);
				return v;
			}
		}
	}

	/// <summary>Keeps its values in a file under Application.persistentDataPath, so a later run reads
	/// what an earlier one saved. Every change is written at once.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
						: new Dictionary<string, JsonElement>();
				return values;
			}
		}

		internal static void Reload() { values = null; }

		/// <summary>
		/// Unity holds changes in memory until PlayerPrefs.Save or quit, unlike the file write this
		/// does on each call.
		/// </summary>
		static void Set(string key, object value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
			Save();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }

		public static void DeleteAll() { Values.Clear(); Save(); }

		public static void SetInt(string key, int value) { Set(key, value); }

		public static void SetFloat(string key, float value) { Set(key, value); }

		public static void SetString(string key, string value) { Set(key, value); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int i) ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}
	}

	/// <summary>Hands out the prefabs and assets that the host registered under a path.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>Registers an asset under its path; a GameObject becomes a prefab.</summary>
		public static void Add(string path, Object asset)
		{
			if (asset is GameObject go) Player.MakeAsset(go);
			assets[path] = asset;
		}

		internal static void Clear() { assets.Clear(); }

		public static Object Load(string path) { return assets.TryGetValue(path, out Object o) ? o : null; }

		public static Object Load(string path, Type type)
		{
			Object o = Load(path);
			return type.IsInstanceOfType(o) ? o : null;
		}
	}

	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
