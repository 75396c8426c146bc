// Stand-in of the Unity engine (namespace UnityEngine) for running the game outside Unity.
using System;
using System.Collections.Generic;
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
		public static void LogError(object message) => Console.Error.WriteLine(message ?? "Null");
	}

	public static class Time
	{
		// Fixed per frame; tests may set it.
		public static float deltaTime { get; set; } = 0.02f;
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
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
		Escape = 27,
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
		public static void DeleteAll() => msValues.Clear();
	}

	public static class Random
	{
		static System.Random msRandom = new System.Random();

		// min inclusive, max exclusive.
		public static int Range(int min, int max) => max <= min ? min : msRandom.Next(min, max);
		public static float Range(float min, float max) => min + (float)msRandom.NextDouble() * (max - min);
	}

	public static class Mathf
	{
		public static int Abs(int value) => Math.Abs(value);
	}
}
