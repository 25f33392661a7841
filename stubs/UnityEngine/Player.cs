// Stand-in for the Unity engine's player loop. The host (example/) builds scenes, runs frames and
// delivers input through this class; the game's scripts never call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
	public static class Player
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly HashSet<MonoBehaviour> live = new HashSet<MonoBehaviour>();
		static string pendingLevel;

		/// <summary>Builds a scene by name: set by the host, run by Application.LoadLevel.</summary>
		public static Action<string> SceneLoader;

		/// <summary>The scene names in build order; the index is what OnLevelWasLoaded receives.</summary>
		public static List<string> Levels = new List<string>();

		public static bool QuitRequested { get; internal set; }

		static bool loading;

		/// <summary>While the host builds a scene, objects get their fields before any Awake runs, as
		/// when Unity loads a scene; EndScene then wakes everything that is active.</summary>
		public static void BeginScene() { loading = true; }

		public static void EndScene()
		{
			loading = false;
			foreach (GameObject root in Roots()) Sync(root);
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Register(MonoBehaviour mb) { behaviours.Add(mb); }

		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.isAsset).ToList(); }

		/// <summary>Every root object of the scene, in creation order.</summary>
		public static GameObject[] Roots() { return SceneObjects().Where(g => g.transform.parent == null).ToArray(); }

		/// <summary>Finds an object by its path of names from the scene root, e.g. "Menu/MainPage/Start".</summary>
		public static GameObject Find(string path)
		{
			string[] parts = path.Split(new[] { '/' }, 2);
			foreach (GameObject root in Roots().Where(r => r.name == parts[0]))
			{
				if (parts.Length == 1) return root;
				Transform t = root.transform.Find(parts[1]);
				if (t != null) return t.gameObject;
			}
			return null;
		}

		/// <summary>Makes an object a prefab: it stays out of the scene and only its copies run.</summary>
		public static void MakeAsset(GameObject go)
		{
			foreach (Transform t in go.transform.Subtree()) t.gameObject.isAsset = true;
		}

		internal static void Wake(Component c) { Sync(c.gameObject); }

		internal static void Activate(GameObject go) { Sync(go); }

		internal static void ChangeHierarchy(GameObject go, Action change)
		{
			change();
			Sync(go);
		}

		/// <summary>Delivers Awake, OnEnable and OnDisable to the scripts under go whose state changed.</summary>
		internal static void Sync(GameObject go)
		{
			if (loading) return;
			foreach (Transform t in go.transform.Subtree().ToList())
			{
				GameObject g = t.gameObject;
				foreach (ParticleSystem ps in g.components.OfType<ParticleSystem>()) ps.Activate(g.activeInHierarchy);
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (mb.destroyed) continue;
					if (g.activeInHierarchy && !mb.awoken)
					{
						mb.awoken = true;
						Call(mb, "Awake");
					}
					bool should = g.activeInHierarchy && mb.isEnabled && !mb.destroyed;
					if (should && !live.Contains(mb))
					{
						live.Add(mb);
						Call(mb, "OnEnable");
					}
					else if (!should && live.Contains(mb))
					{
						live.Remove(mb);
						Call(mb, "OnDisable");
					}
					if (!g.activeInHierarchy) { mb.StopAllCoroutines(); }
				}
			}
		}

		internal static void Call(MonoBehaviour mb, string method, object arg = null)
		{
			if (Messages.Invoke(mb, method, arg) is IEnumerator routine && mb.gameObject.activeInHierarchy)
				mb.Start(routine, method);
		}

		/// <summary>Runs one frame: Start, Update, Invoke, coroutines, built-in components, LateUpdate,
		/// end-of-frame coroutines, then destruction and a pending level load.</summary>
		public static void Frame()
		{
			Time.Advance();
			foreach (MonoBehaviour mb in Live())
				if (!mb.started && IsLive(mb)) { mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in Live())
				if (mb.started && IsLive(mb)) Call(mb, "Update");
			foreach (MonoBehaviour mb in Live())
				foreach (var inv in mb.invokes.Where(i => i.Value <= Time.time).ToList())
				{
					mb.invokes.Remove(inv);
					if (IsLive(mb)) Call(mb, inv.Key);
				}
			RunCoroutines(false);
			foreach (GameObject g in SceneObjects().Where(g => g.activeInHierarchy))
				foreach (Component c in g.components.ToList()) c.EngineUpdate();
			foreach (MonoBehaviour mb in Live())
				if (mb.started && IsLive(mb)) Call(mb, "LateUpdate");
			RunCoroutines(true);
			foreach (Object o in pendingDestroy.ToList()) DestroyNow(o);
			pendingDestroy.Clear();
			Input.EndFrame();
			if (pendingLevel != null) LoadLevelNow();
		}

		static List<MonoBehaviour> Live() { return behaviours.Where(live.Contains).ToList(); }

		static bool IsLive(MonoBehaviour mb) { return live.Contains(mb); }

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (MonoBehaviour mb in behaviours.Where(b => b.coroutines.Count > 0).ToList())
				foreach (Coroutine c in mb.coroutines.ToList())
				{
					if (c.done || !c.Ready(endOfFrame)) continue;
					c.Step();
					if (c.done) mb.coroutines.Remove(c);
				}
		}

		internal static void DestroyLater(Object obj) { if (obj) pendingDestroy.Add(obj); }

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				var tree = go.transform.Subtree().Select(t => t.gameObject).ToList();
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToList()) DestroyComponent(c);
				foreach (GameObject g in tree) { g.destroyed = true; objects.Remove(g); }
				go.transform.AttachTo(null);
			}
			else if (obj is Component c && !(c is Transform))
			{
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (live.Remove(mb)) Call(mb, "OnDisable");
				if (mb.awoken) Call(mb, "OnDestroy");
				mb.StopAllCoroutines();
				behaviours.Remove(mb);
			}
			c.destroyed = true;
		}

		internal static void RequestLevel(string name) { pendingLevel = name; }

		/// <summary>Destroys what the old scene held (all but the objects kept on load), builds the new
		/// scene, then sends OnLevelWasLoaded.</summary>
		public static void LoadLevelNow()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject root in Roots().Where(r => !r.keptOnLoad)) DestroyNow(root);
			Application.loadedLevelName = name;
			SceneLoader?.Invoke(name);
			int index = Levels.IndexOf(name);
			foreach (MonoBehaviour mb in Live()) Call(mb, "OnLevelWasLoaded", index);
		}

		/// <summary>Ends the run as Application.Quit does: OnApplicationQuit goes to every live script.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour mb in Live()) Call(mb, "OnApplicationQuit");
			QuitRequested = true;
		}

		/// <summary>Empties the scene and the engine's state, and sets the static fields of the given
		/// assemblies back to their initial values, so the next scene starts as a new run.</summary>
		public static void Reset(params Assembly[] assemblies)
		{
			foreach (GameObject root in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(root);
			objects.Clear(); behaviours.Clear(); live.Clear(); pendingDestroy.Clear();
			pendingLevel = null; QuitRequested = false; loading = false; SceneLoader = null; Levels = new List<string>();
			Time.Reset(); Input.EndFrame(); Resources.Clear(); PlayerPrefs.Reload(); Random.seed = 0;
			foreach (Assembly a in assemblies)
				foreach (Type t in a.GetTypes().Where(t => !t.ContainsGenericParameters && t.Namespace != "UnityEngine"))
				{
					bool reset = false;
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly) { f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null); reset = true; }
					if (reset && t.TypeInitializer != null) RunAgain(t.TypeInitializer);
				}
		}

		/// <summary>Runs a static constructor's body again (the fields' initial values): the runtime
		/// runs it once only, so Reflection's Invoke does nothing on a type already initialized.</summary>
		static void RunAgain(ConstructorInfo initializer)
		{
			var method = new DynamicMethod("RunAgain", null, Type.EmptyTypes, initializer.Module, true);
			ILGenerator il = method.GetILGenerator();
			il.Emit(OpCodes.Call, initializer);
			il.Emit(OpCodes.Ret);
			((Action)method.CreateDelegate(typeof(Action)))();
		}
	}

	/// <summary>Finds and calls a script's method by name, as Unity's messages do.</summary>
	static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Candidates(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters
						&& !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition() || SameParameters(o, m)))
						list.Add(m);
			return cache[(type, name)] = list.ToArray();
		}

		static bool SameParameters(MethodInfo a, MethodInfo b)
		{
			return a.GetParameters().Select(p => p.ParameterType).SequenceEqual(b.GetParameters().Select(p => p.ParameterType));
		}

		static MethodInfo Choose(MethodInfo[] methods, object value)
		{
			if (value != null)
			{
				MethodInfo typed = methods.FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
				if (typed != null) return typed;
			}
			return methods.FirstOrDefault(m => m.GetParameters().Length == 0) ?? methods.FirstOrDefault();
		}

		/// <summary>Calls the method, when the script has it, and returns its result.</summary>
		internal static object Invoke(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = Choose(Candidates(mb.GetType(), name), value);
			if (m == null) return null;
			return Run(mb, m, value);
		}

		static object Run(MonoBehaviour mb, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			if (args != null && args[0] != null && !ps[0].ParameterType.IsInstanceOfType(args[0]))
			{
				Debug.LogError("Failed to call function " + m.Name + " of class " + mb.GetType().Name + ": wrong argument type " + args[0].GetType().Name);
				return null;
			}
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		/// <summary>Sends a message to every script on the object; true when one of them has the method.</summary>
		internal static bool Send(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo m = Choose(Candidates(mb.GetType(), name), value);
				if (m == null || mb.destroyed) continue;
				received = true;
				if (Run(mb, m, value) is IEnumerator routine && go.activeInHierarchy) mb.Start(routine, null);
			}
			return received;
		}
	}
}
