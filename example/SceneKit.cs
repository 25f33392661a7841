// Helpers for building the scene in code, as Unity would load it: objects with their components and
// inspector values, prefabs registered with Resources, and Unity's defaults for the fields the
// scene leaves unset (blank art for engine and NGUI references, empty arrays and lists).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class SceneKit
{
	public static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}

	public static GameObject Obj(string name, GameObject parent, bool active = true) { return Obj(name, parent != null ? parent.transform : null, active); }

	public static T Obj<T>(string name, GameObject parent, bool active = true) where T : Component { return Obj(name, parent, active).AddComponent<T>(); }

	/// <summary>A prefab under a Resources path: a blank object carrying the given component.</summary>
	public static T Prefab<T>(string path, Action<T> setup = null) where T : Component
	{
		GameObject go = Obj(path.Substring(path.LastIndexOf('/') + 1));
		T c = go.AddComponent<T>();
		setup?.Invoke(c);
		Fill(go);
		Resources.Add(path, go);
		return c;
	}

	/// <summary>Gives the fields that the scene left unset what Unity gives them: a blank child object
	/// for an engine or NGUI reference (missing art), and empty arrays, lists, strings and
	/// serializable classes.</summary>
	public static void Fill(GameObject root)
	{
		var pending = new Queue<GameObject>(new[] { root });
		while (pending.Count > 0)
		{
			GameObject go = pending.Dequeue();
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
				foreach (FieldInfo f in Fields(mb.GetType()))
				{
					object value = f.GetValue(mb);
					if (value != null && !(value is Object o && o == null)) continue;
					// NGUI's own optional links (receivers, roots, targets) stay unset.
					if (mb.GetType().Assembly == stubs && (f.FieldType == typeof(GameObject) || f.FieldType == typeof(Transform))) continue;
					object blank = Default(f.FieldType, f.Name, go);
					if (blank != null) f.SetValue(mb, blank);
				}
			foreach (Transform child in go.transform) pending.Enqueue(child.gameObject);
		}
	}

	static IEnumerable<FieldInfo> Fields(Type type)
	{
		for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
					yield return f;
	}

	static readonly Assembly stubs = typeof(UIWidget).Assembly;

	static object Default(Type type, string name, GameObject owner)
	{
		if (type == typeof(string)) return "";
		if (type == typeof(GameObject)) return Obj(name, owner);
		if (typeof(Component).IsAssignableFrom(type))
		{
			if (type.Assembly != stubs) return null;
			Type concrete = type == typeof(UITweener) ? typeof(TweenPosition) : type == typeof(UIWidget) ? typeof(UISprite)
				: type == typeof(Collider) ? typeof(BoxCollider) : type == typeof(Component) ? typeof(Transform) : type;
			GameObject blank = Obj(name, owner);
			Component c = blank.AddComponent(concrete);
			if (c is UITweener tween) tween.enabled = false;
			return c;
		}
		if (typeof(Object).IsAssignableFrom(type)) return null;
		if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
		if (typeof(IList).IsAssignableFrom(type) && type.IsGenericType) return Activator.CreateInstance(type);
		if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(type);
		return null;
	}
}
