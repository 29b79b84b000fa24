// Stand-in for UnityEngine (the Unity engine): Input, Screen, Time, Application, PlayerPrefs, WWW and Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
		public Touch(int fingerId, Vector2 position, TouchPhase phase) : this()
		{
			this.fingerId = fingerId;
			this.position = position;
			this.phase = phase;
		}
	}

	public static class Input
	{
		internal static Vector3 mouse, last;
		internal static Vector2 downPoint, upPoint;
		internal static bool held, down, up;
		internal static float dx, dy;
		internal static Touch[] touchList = new Touch[0];

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetButton(string buttonName) { return buttonName == "Fire1" && held; }
		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && down; }
		public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" && up; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		// "Mouse X"/"Mouse Y": the pointer's move since the last frame, in pixels times 0.1.
		public static float GetAxis(string axisName) { return axisName == "Mouse X" ? dx : axisName == "Mouse Y" ? dy : 0; }

		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static Touch GetTouch(int index) { return touchList[index]; }

		internal static void BeginFrame()
		{
			dx = (mouse.x - last.x) * 0.1f;
			dy = (mouse.y - last.y) * 0.1f;
			last = mouse;
		}

		// Began and Moved touches become Stationary; Ended and Canceled ones go.
		internal static void EndFrame()
		{
			down = up = false;
			var next = new List<Touch>();
			foreach (Touch t in touchList)
				if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
					next.Add(new Touch(t.fingerId, t.position, TouchPhase.Stationary));
			touchList = next.ToArray();
		}

		internal static void Reset()
		{
			mouse = last = Vector3.zero;
			held = down = up = false;
			dx = dy = 0;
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

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		// Immediate: the old scene's objects are gone and the new scene is built when this returns.
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		public static void LoadLevel(string name) { Engine.LoadLevel(Engine.scenes.FindIndex(s => s.Key == name)); }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key, string defaultValue = "") { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	// Fetches in the background: http(s) through HttpClient, file: from disk.
	public class WWW
	{
		readonly Task task;
		byte[] data;
		string err;

		public WWW(string url)
		{
			this.url = url;
			task = Task.Run(async () =>
			{
				try
				{
					if (url.StartsWith("file:")) data = File.ReadAllBytes(new Uri(url).LocalPath);
					else
						using (var client = new HttpClient())
						using (HttpResponseMessage r = await client.GetAsync(url))
						{
							data = await r.Content.ReadAsByteArrayAsync();
							if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
						}
				}
				catch (Exception e) { err = e.Message; }
			});
			// A file on this machine is read at once.
			if (url.StartsWith("file:")) task.Wait();
		}

		public string url { get; private set; }
		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { return isDone ? err : null; } }
		public byte[] bytes { get { return isDone && data != null ? data : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { return isDone && data != null && err == null ? new Texture2D(0, 0) : null; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}
}
