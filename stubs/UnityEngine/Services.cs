// Stand-in of the Unity engine (namespace UnityEngine) for running the game outside Unity.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		// Set by Quit (stand-in only).
		public static bool quitRequested { get; set; }
		public static bool isEditor => false;

		// GAME_DATA_PATH, else "cardgame-data" under the temp dir; created on use.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Path.GetTempPath(), "cardgame-data");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		// The level loads at the next Engine.Tick.
		public static AsyncOperation LoadLevelAsync(string levelName) => Engine.RequestLevel(levelName);
		public static void LoadLevel(string levelName) => Engine.RequestLevel(levelName);
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

		public static void Quit()
		{
			quitRequested = true;
			Engine.OnQuit?.Invoke();
		}

		// The screen is a device: a blank 1x1 PNG under persistentDataPath stands for the shot.
		public static void CaptureScreenshot(string filename)
		{
			string png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==";
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Convert.FromBase64String(png));
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Out.WriteLine(message ?? "Null");
		public static void LogWarning(object message) => Console.Out.WriteLine(message ?? "Null");
		public static void LogError(object message) => Console.Error.WriteLine(message ?? "Null");
	}

	public static class Time
	{
		static readonly Stopwatch msClock = Stopwatch.StartNew();

		// Fixed per frame; tests may set it.
		public static float deltaTime { get; set; } = 0.02f;
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float realtimeSinceStartup => (float)msClock.Elapsed.TotalSeconds;
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class SystemInfo
	{
		// GAME_DEVICE_ID, else a hash of the machine name (stable per machine).
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = Environment.GetEnvironmentVariable("GAME_DEVICE_ID");
				if (!string.IsNullOrEmpty(id))
					return id;
				return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
			}
		}
	}

	// Android's back button arrives as Escape, so Back is the same key.
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Return = 13,
		Escape = 27,
		Back = Escape,
		Space = 32,
	}

	// Keys come from Engine.PressKey / Engine.HoldKey.
	public static class Input
	{
		public static bool GetKey(KeyCode key) => Engine.IsKey(key, false);
		public static bool GetKeyDown(KeyCode key) => Engine.IsKey(key, true);
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> msValues = new Dictionary<string, object>();

		public static void SetString(string key, string value) => msValues[key] = value ?? "";
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => msValues.TryGetValue(key, out object v) && v is string ? (string)v : defaultValue;
		public static void SetInt(string key, int value) => msValues[key] = value;
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => msValues.TryGetValue(key, out object v) && v is int ? (int)v : defaultValue;
		public static bool HasKey(string key) => msValues.ContainsKey(key);
		public static void DeleteAll() => msValues.Clear();
	}

	public static class Random
	{
		static System.Random msRandom = new System.Random();

		// Reseeds the generator (for repeatable runs).
		public static int seed
		{
			set { msRandom = new System.Random(value); }
		}

		// min inclusive, max exclusive.
		public static int Range(int min, int max) => max <= min ? min : msRandom.Next(min, max);
		public static float Range(float min, float max) => min + (float)msRandom.NextDouble() * (max - min);
	}

	public static class Mathf
	{
		public static int Abs(int value) => Math.Abs(value);
		public static float Abs(float value) => Math.Abs(value);
		public static int Max(int a, int b) => Math.Max(a, b);
		public static float Max(float a, float b) => Math.Max(a, b);
		public static int Min(int a, int b) => Math.Min(a, b);
		public static float Min(float a, float b) => Math.Min(a, b);
		public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
	}
}
