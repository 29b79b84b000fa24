// Stand-in for UnityEngine (the Unity engine): Input, Screen, Time, Application, PlayerPrefs, WWW and Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary }

	public struct Touch
	{
		public Vector2 position { get; }
		public TouchPhase phase { get; }
		public Touch(int fingerId, Vector2 position, TouchPhase phase) : this()
		{
			this.position = position;
			this.phase = phase;
		}
	}

	public static class Input
	{
		internal static Vector3 mouse, last;
		internal static Vector2 downPoint;
		internal static bool held, down, up;
		internal static float dx;
		internal static Touch[] touchList = new Touch[0];

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Any button name but "Fire1" gives false, unlike Unity, which throws for a button not set
		/// up in the input manager.
		/// </summary>
		public static bool GetButton(string buttonName) { return buttonName == "Fire1" && held; }
		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && down; }
		// "Mouse X": the pointer's move since the last frame, in pixels times 0.1.
		public static float GetAxis(string axisName) { return axisName == "Mouse X" ? dx : 0; }

		public static int touchCount { get { return touchList.Length; } }
		public static Touch GetTouch(int index) { return touchList[index]; }

		internal static void BeginFrame()
		{
			dx = (mouse.x - last.x) * 0.1f;
			last = mouse;
		}

		// Began and Moved touches become Stationary.
		internal static void EndFrame()
		{
			down = up = false;
			touchList = Array.ConvertAll(touchList, t => new Touch(0, t.position, TouchPhase.Stationary));
		}

		internal static void Reset()
		{
			mouse = last = Vector3.zero;
			held = down = up = false;
			dx = 0;
			touchList = new Touch[0];
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1438;
		public static int height { get; set; } = 900;
	}

	public static class Time
	{
		public static float timeScale { get; set; } = 1;
		public static float deltaTime { get { return Engine.dt; } }
		public static float time { get { return (float)Engine.time; } }
		public static float timeSinceLevelLoad { get { return (float)Engine.levelTime; } }
		public static float realtimeSinceStartup { get { return (float)Engine.realTime; } }
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		// Host: may set the platform; the default is a desktop player.
		public static RuntimePlatform platform { get; set; }
		public static bool isMobilePlatform { get { return platform != RuntimePlatform.LinuxPlayer; } }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		// Immediate: the old scene's objects are gone and the new scene is built when this returns.
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		public static void LoadLevel(string name) { Engine.LoadLevel(Engine.scenes.FindIndex(s => s.Key == name)); }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only, so nothing is saved to disk as it is in Unity.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key, string defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		internal static void DeleteAll() { prefs.Clear(); }
	}

	// Fetches in the background: http(s) through HttpClient, file: from disk.
	public class WWW
	{
		readonly Task task;
		string err;

		public WWW(string url)
		{
			task = Task.Run(async () =>
			{
				try
				{
					if (url.StartsWith("file:")) File.ReadAllBytes(new Uri(url).LocalPath);
					else
						using (var client = new HttpClient())
						using (HttpResponseMessage r = await client.GetAsync(url))
							if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception e) { err = e.Message; }
			});
			// A file on this machine is read at once.
			if (url.StartsWith("file:")) task.Wait();
		}

		internal bool isDone { get { return task.IsCompleted; } }
		public string error { get { return isDone ? err : null; } }
		/// <summary>
		/// The fetched bytes are never kept, so texture is an empty texture whatever the data,
		/// unlike Unity, which decodes the image.
		/// </summary>
		public Texture2D texture { get { return isDone && err == null ? new Texture2D(0, 0) : null; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}
}
