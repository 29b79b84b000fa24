// Stand-in for UnityEngine (the Unity engine): the host's members and the frame loop behind them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static void AddScene(string name, Action build) { Engine.scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void Frame(int count = 1)
		{
			for (int i = 0; i < count; i++) Engine.Step();
		}

		public static GameObject Prefab(GameObject go)
		{
			go.transform.parent = null;
			Engine.MarkPrefab(go);
			return go;
		}

		public static void MouseDown(Vector2 screenPoint)
		{
			Input.mouse = screenPoint;
			Input.held = Input.down = true;
			Input.downPoint = screenPoint;
		}

		public static void MouseUp(Vector2 screenPoint)
		{
			Input.mouse = screenPoint;
			Input.held = false;
			Input.up = true;
		}

		public static void Touch(params Touch[] touches) { Input.touchList = touches; }

		public static void Reset()
		{
			foreach (GameObject go in Engine.objects) go.dead = true;
			Engine.objects.Clear();
			Engine.scenes.Clear();
			Engine.pendingDestroy.Clear();
			Engine.coroutines.Clear();
			Engine.invokes.Clear();
			Engine.pressed = null;
			Engine.frameCount = 0;
			Engine.time = Engine.levelTime = Engine.realTime = 0;
			Engine.dt = 0;
			Time.timeScale = 1;
			Input.Reset();
			PlayerPrefs.DeleteAll();
			Screen.width = 1438;
			Screen.height = 900;
			Physics.Reset();
			Application.loadedLevel = 0;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.loadedLevelName = null;
			AudioListener.volume = 1;
			AudioListener.pause = false;
			Random.rng = new System.Random(1);
		}
	}

	internal static class Engine
	{
		internal class Invoker
		{
			internal MonoBehaviour owner;
			internal string method;
			internal double due;
			internal int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> pendingDestroy = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invoker> invokes = new List<Invoker>();
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static GameObject pressed;
		internal static int frameCount;
		internal static double time, levelTime, realTime;
		internal static float dt;

		internal static void Step()
		{
			frameCount++;
			// Each frame lasts exactly 1/60 s times timeScale, not the real elapsed time Unity
			// measures.
			dt = 1f / 60f * Time.timeScale;
			time += dt;
			levelTime += dt;
			realTime += 1.0 / 60.0;
			Input.BeginFrame();
			if (dt > 0) Physics.Step(dt);
			MouseEvents();
			// Only Start, Update and OnGUI are called each frame: FixedUpdate and LateUpdate never
			// run, and OnGUI runs once per frame rather than once per GUI event as in Unity.
			MonoBehaviour[] all = Behaviours();
			foreach (MonoBehaviour mb in all)
				if (!mb.started && Runs(mb))
				{
					mb.started = true;
					Call(mb, "Start", null, false);
				}
			foreach (MonoBehaviour mb in all)
				if (mb.started && Runs(mb)) Call(mb, "Update", null, false);
			RunCoroutines();
			RunInvokes();
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Runs(mb)) Call(mb, "OnGUI", null, false);
			DestroyPending();
			Input.EndFrame();
		}

		static bool Runs(MonoBehaviour mb) { return mb.enabled && mb.Alive && mb.gameObject.activeInHierarchy; }

		static MonoBehaviour[] Behaviours()
		{
			return objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
		}

		static void MouseEvents()
		{
			// Only OnMouseDown and OnMouseUp are sent; Unity also sends OnMouseDrag, OnMouseEnter,
			// OnMouseOver, OnMouseExit and OnMouseUpAsButton.
			if (Input.down)
			{
				pressed = HitAt(Input.downPoint);
				if (pressed != null) Message(pressed, "OnMouseDown", null, false);
			}
			if (Input.up)
			{
				GameObject g = pressed;
				pressed = null;
				if (g != null) Message(g, "OnMouseUp", null, false);
			}
		}

		static GameObject HitAt(Vector3 p)
		{
			GUIElement e = GUILayer.Topmost(p);
			if (e != null) return e.gameObject;
			Camera cam = Camera.main;
			RaycastHit hit;
			// The cast goes along +z from the ray's origin instead of along the camera ray's
			// direction, which Unity's mouse events use.
			if (cam != null && Physics.Raycast(cam.ScreenPointToRay(p).origin, Vector3.forward, out hit)) return hit.collider.gameObject;
			return null;
		}

		// Messages

		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

		static MethodInfo[] Methods(Type t, string name)
		{
			var key = new KeyValuePair<Type, string>(t, name);
			MethodInfo[] ms;
			if (!cache.TryGetValue(key, out ms))
			{
				var list = new List<MethodInfo>();
				for (Type b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
					list.AddRange(b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
				cache[key] = ms = list.ToArray();
			}
			return ms;
		}

		internal static bool Call(MonoBehaviour mb, string name, object arg, bool hasArg)
		{
			MethodInfo[] ms = Methods(mb.GetType(), name);
			MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == (hasArg ? 1 : 0)) ?? ms.FirstOrDefault();
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			if (ps.Length == 1) args[0] = Convert(arg, ps[0].ParameterType);
			try
			{
				IEnumerator e = m.Invoke(mb, args) as IEnumerator;
				if (e != null) StartCoroutine(mb, e);
			}
			catch (Exception ex) { LogException(ex); }
			return true;
		}

		static object Convert(object arg, Type t)
		{
			if (arg == null || t.IsInstanceOfType(arg)) return arg ?? (t.IsValueType ? Activator.CreateInstance(t) : null);
			if (arg is IConvertible && t.IsPrimitive) return System.Convert.ChangeType(arg, t, System.Globalization.CultureInfo.InvariantCulture);
			return arg;
		}

		internal static void LogException(Exception ex)
		{
			while (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
			Console.Error.WriteLine(ex);
		}

		internal static void SendMessage(GameObject go, string name, object arg, bool hasArg)
		{
			if (!Message(go, name, arg, hasArg)) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// To every behaviour of an active object; an engine event needs no receiver.
		internal static bool Message(GameObject go, string name, object arg, bool hasArg = true)
		{
			bool found = false;
			if (go.activeInHierarchy)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && c.Alive) found |= Call((MonoBehaviour)c, name, arg, hasArg);
			return found;
		}

		internal static void Awake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.awoken) return;
			mb.awoken = true;
			Call(mb, "Awake", null, false);
		}

		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) Awake(c);
			foreach (Transform t in go.transform.children.ToArray()) AwakeTree(t.gameObject);
		}

		// Coroutines and Invoke

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			Resume(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Resume(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception ex) { LogException(ex); co.done = true; return; }
			co.frame = frameCount;
			co.wait = co.routine.Current;
			if (co.wait is WaitForSeconds) co.due = time + ((WaitForSeconds)co.wait).seconds;
		}

		static bool Ready(Coroutine co)
		{
			if (frameCount <= co.frame) return false;
			if (co.wait is WaitForSeconds) return time + 1e-6 >= co.due;
			// Any other yielded value, a Coroutine included, resumes on the next frame; Unity
			// waits for a yielded Coroutine to finish.
			return !(co.wait is WWW) || ((WWW)co.wait).isDone;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (!co.owner.Alive || !co.owner.gameObject.activeInHierarchy) co.done = true;
				else if (Ready(co)) Resume(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void RunInvokes()
		{
			foreach (Invoker inv in invokes.ToArray())
			{
				if (!inv.owner.Alive) { invokes.Remove(inv); continue; }
				if (frameCount <= inv.frame || time + 1e-6 < inv.due || !invokes.Contains(inv)) continue;
				invokes.Remove(inv);
				Call(inv.owner, inv.method, null, false);
			}
		}

		// Objects

		static void Kill(GameObject go)
		{
			// No OnDisable or OnDestroy message is sent to the destroyed behaviours, unlike Unity.
			foreach (Transform t in go.transform.children.ToArray()) Kill(t.gameObject);
			go.dead = true;
			objects.Remove(go);
		}

		static void DestroyPending()
		{
			GameObject[] list = pendingDestroy.ToArray();
			pendingDestroy.Clear();
			foreach (GameObject go in list)
			{
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				Kill(go);
			}
		}

		internal static void MarkPrefab(GameObject go)
		{
			go.prefab = true;
			objects.Remove(go);
			foreach (Transform t in go.transform.children) MarkPrefab(t.gameObject);
		}

		internal static void LoadLevel(int index)
		{
			if (index < 0 || index >= scenes.Count)
			{
				Debug.LogError("Level " + index + " couldn't be loaded");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.root.gameObject.kept) Kill(go);
			pressed = null;
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			levelTime = 0;
			scenes[index].Value();
		}

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Clone(src, null, map);
			copy.name = src.name + "(Clone)";
			foreach (var pair in map.ToArray())
				if (pair.Value is Component && !(pair.Value is Transform)) Repoint(pair.Value, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			AwakeTree(copy);
			return map[original];
		}

		static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelf = src.activeSelf };
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRot = src.transform.localRot;
			g.transform.localScale = src.transform.localScale;
			g.transform.parentT = parent;
			if (parent != null) parent.children.Add(g.transform);
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = c.Copy();
				n.go = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform t in src.transform.children) Clone(t.gameObject, g.transform, map);
			return g;
		}

		static void Repoint(Object o, Dictionary<Object, Object> map)
		{
			for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(o);
					Object r;
					if (v is Object && map.TryGetValue((Object)v, out r)) f.SetValue(o, r);
					else if (v is Array)
					{
						var a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue(i) is Object && map.TryGetValue((Object)a.GetValue(i), out r)) a.SetValue(r, i);
						f.SetValue(o, a);
					}
				}
		}
	}
}
