// Stands in for the Unity engine's own work (UnityEngine.dll, which cannot run here): it keeps the scene's objects,
// sends the scripts their messages frame by frame, destroys objects at the end of a frame and switches scenes.
// The player (player/) drives it; the scripts never call it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<Object> s_toDestroy = new List<Object>();
		static List<Component> s_toAwake;
		static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
		static float s_fixedTime;

		// Builds the scene of that name; set by the player.
		internal static Action<string> sceneBuilder;
		// Where script exceptions and the engine's notices go.
		internal static TextWriter log = Console.Out;
		internal static readonly List<Exception> errors = new List<Exception>();
		internal static bool quit;

		internal static void Register(GameObject go) { s_objects.Add(go); }

		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> live = new List<GameObject>();
			foreach (GameObject go in s_objects)
				if (!go.m_destroyed) live.Add(go);
			return live;
		}

		// Clears everything: a new run of the game.
		internal static void Reset()
		{
			foreach (GameObject go in SceneObjects()) Destroy(go);
			DestroyPending();
			s_objects.Clear();
			errors.Clear();
			quit = false;
			s_fixedTime = 0f;
			Application.Reset();
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Resources.s_assets.Clear();
		}

		internal static void Send(Component c, string method, params object[] args)
		{
			if (s_toAwake != null && method == "Awake") { s_toAwake.Add(c); return; }
			MethodInfo m = Find(c.GetType(), method, args.Length);
			if (m == null) return;
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		static MethodInfo Find(Type type, string method, int argCount)
		{
			string key = type.FullName + ":" + method + ":" + argCount;
			MethodInfo found;
			if (s_methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == method && m.GetParameters().Length == argCount) { found = m; break; }
			s_methods[key] = found;
			return found;
		}

		internal static void Report(Exception e)
		{
			errors.Add(e);
			log.WriteLine(e.GetType().Name + ": " + e.Message);
			foreach (string line in e.StackTrace.Split('\n'))
				if (!line.Contains("System.Reflection") && !line.Contains("InvokeStub_")) log.WriteLine(line.TrimEnd());
		}

		static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> running = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.enabled && !b.m_destroyed) running.Add(b);
				}
			}
			return running;
		}

		static void SendAll(string method)
		{
			foreach (MonoBehaviour b in Running())
				if (b.m_started && b && b.enabled && b.gameObject.activeInHierarchy) Send(b, method);
		}

		// One frame of the game, 'seconds' long in real time.
		internal static void Frame(float seconds)
		{
			Time.Advance(seconds);
			foreach (MonoBehaviour b in Running())
				if (!b.m_started) { b.m_started = true; Send(b, "Start"); }
			SendAll("Update");
			if (Time.timeScale > 0f)
			{
				s_fixedTime += Time.deltaTime;
				// FixedUpdate steps run after Update within each frame here, whereas Unity runs
				// them before Update.
				while (s_fixedTime >= Time.fixedDeltaTime)
				{
					s_fixedTime -= Time.fixedDeltaTime;
					Time.s_inFixedStep = true;
					SendAll("FixedUpdate");
					Time.s_inFixedStep = false;
					foreach (GameObject go in SceneObjects())
					{
						Rigidbody body = go.rigidbody;
						if (body != null && go.activeInHierarchy) body.Step(Time.fixedDeltaTime);
					}
				}
			}
			GUI.Reset();
			// OnGUI is sent once per frame here, unlike Unity, which calls it several times a
			// frame (once for each GUI event, such as layout and repaint).
			SendAll("OnGUI");
			DestroyPending();
			Input.EndFrame();
			string level = Application.TakeRequest();
			if (level != null) LoadScene(level);
		}

		internal static void LoadScene(string name)
		{
			foreach (GameObject go in SceneObjects())
				if (!go.transform.root.gameObject.m_keepOnLoad) Destroy(go);
			DestroyPending();
			Application.loadedLevelName = name;
			s_toAwake = new List<Component>();
			try { if (sceneBuilder != null) sceneBuilder(name); }
			finally
			{
				List<Component> toAwake = s_toAwake;
				s_toAwake = null;
				foreach (Component c in toAwake) Send(c, "Awake");
				DestroyPending();
			}
		}

		internal static void Quit()
		{
			foreach (MonoBehaviour b in Running()) Send(b, "OnApplicationQuit");
			PlayerPrefs.Save();
			quit = true;
		}

		internal static void Destroy(Object o)
		{
			if (o != null && !s_toDestroy.Contains(o)) s_toDestroy.Add(o);
		}

		static void DestroyPending()
		{
			while (s_toDestroy.Count > 0)
			{
				Object o = s_toDestroy[0];
				s_toDestroy.RemoveAt(0);
				if (o is GameObject) DestroyObject((GameObject)o);
				else if (o is Component && !o.m_destroyed)
				{
					Component c = (Component)o;
					if (c is MonoBehaviour) Send(c, "OnDestroy");
					c.m_destroyed = true;
					c.gameObject.m_components.Remove(c);
				}
			}
		}

		static void DestroyObject(GameObject go)
		{
			if (go.m_destroyed) return;
			foreach (Transform child in go.transform.m_children.ToArray()) DestroyObject(child.gameObject);
			foreach (Component c in go.m_components.ToArray())
				if (c is MonoBehaviour) Send(c, "OnDestroy");
			go.m_destroyed = true;
			if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
			s_objects.Remove(go);
		}

		// Instantiate: a copy of the object and its children, with the components' field values; references
		// into the copied hierarchy point at the copies.
		internal static GameObject Copy(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, map);
			List<Component> copies = new List<Component>();
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.Name == "m_started") continue;
						object value = f.GetValue(pair.Key);
						Object target;
						if (value is Object && map.TryGetValue((Object)value, out target)) value = target;
						f.SetValue(pair.Value, value);
					}
				copies.Add((Component)pair.Value);
			}
			foreach (Component c in copies) Send(c, "Awake");
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.m_active = original.m_active;
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.m_parent = parent;
			if (parent != null) parent.m_children.Add(copy.transform);
			copy.transform.m_localPosition = original.transform.m_localPosition;
			copy.transform.m_localRotation = original.transform.m_localRotation;
			foreach (Component c in original.m_components)
			{
				if (c is Transform) continue;
				Component made = (Component)Activator.CreateInstance(c.GetType());
				made.m_gameObject = copy;
				copy.m_components.Add(made);
				map[c] = made;
			}
			foreach (Transform child in original.transform.m_children)
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}
	}
}
