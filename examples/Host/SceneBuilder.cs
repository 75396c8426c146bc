// Does Unity's part of loading a scene, since scenes are engine data and are not written: it
// builds the objects a scene holds in plain code. Each scene is a list of objects with their
// components; every public reference field left empty is filled the way a scene's serialized
// reference would be: with the nearest such component above it, or a new child object carrying
// it (and, where the table below says so, the components that object carries in the scene).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class SceneBuilder
{
	/// <summary>"Class.field" = the components on the object that field points to.</summary>
	public static readonly Dictionary<string, Type[]> msCarries = new Dictionary<string, Type[]>();
	/// <summary>Class = components that sit on the same object as it (what it gets with GetComponent).</summary>
	public static readonly Dictionary<Type, Type[]> msBeside = new Dictionary<Type, Type[]>();
	/// <summary>"Class.field" of the objects that start hidden in the scene.</summary>
	public static readonly HashSet<string> msHidden = new HashSet<string>();
	/// <summary>"Class.field" = array length, where the code needs a given count.</summary>
	public static readonly Dictionary<string, int> msArrayLength = new Dictionary<string, int>();
	/// <summary>What a scene wires for a component once its references are filled (a tween's finish to a handler).</summary>
	public static readonly Dictionary<Type, Action<Component>> msWire = new Dictionary<Type, Action<Component>>();
	/// <summary>The objects of each scene, each a list of its components.</summary>
	public static readonly Dictionary<string, List<Type[]>> msScenes = new Dictionary<string, List<Type[]>>();

	private static GameObject msPrefabs;

	public static void Load(string level)
	{
		List<Type[]> objects;
		if (!msScenes.TryGetValue(level, out objects))
		{
			return;
		}
		GameObject root = new GameObject(level);
		root.SetActive(false);
		foreach (Type[] types in objects)
		{
			Create(root, types[0].Name, types, 0);
		}
		root.SetActive(true);
	}

	/// <summary>A new object under parent with these components, its references filled.</summary>
	public static GameObject Create(GameObject parent, string name, Type[] types, int depth)
	{
		GameObject go = new GameObject(name);
		bool active = parent == null;
		if (active) go.SetActive(false);
		if (parent != null) go.transform.parent = parent.transform;
		List<Type> all = new List<Type>(types);
		for (int i = 0; i < all.Count; ++i)
		{
			Type[] beside;
			if (msBeside.TryGetValue(all[i], out beside)) all.AddRange(beside);
		}
		List<Component> added = new List<Component>();
		foreach (Type type in all)
		{
			if (go.GetComponent(type) == null) added.Add(go.AddComponent(type));
		}
		foreach (Component c in added)
		{
			Fill(c, depth);
			Action<Component> wire;
			if (msWire.TryGetValue(c.GetType(), out wire)) wire(c);
		}
		if (active) go.SetActive(true);
		return go;
	}

	/// <summary>An object outside the scene that Instantiate copies, carrying these components.</summary>
	public static GameObject Prefab(params Type[] types)
	{
		if (msPrefabs == null)
		{
			msPrefabs = new GameObject("Prefabs");
			msPrefabs.SetActive(false);
			UnityEngine.Object.DontDestroyOnLoad(msPrefabs);
		}
		return Create(msPrefabs, types[0].Name, types, 0);
	}

	private static void Fill(Component c, int depth)
	{
		for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				if (f.GetValue(c) != null) continue;
				string key = t.Name + "." + f.Name;
				Type ft = f.FieldType;
				if (ft.IsArray && IsReference(ft.GetElementType()))
				{
					int length;
					if (!msArrayLength.TryGetValue(key, out length)) length = 10;
					Array array = Array.CreateInstance(ft.GetElementType(), length);
					for (int i = 0; i < length; ++i)
					{
						array.SetValue(Make(c, key, f.Name + i, ft.GetElementType(), depth), i);
					}
					f.SetValue(c, array);
				}
				else if (IsReference(ft))
				{
					f.SetValue(c, Make(c, key, f.Name, ft, depth));
				}
			}
		}
	}

	private static bool IsReference(Type t)
	{
		return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
	}

	private static object Make(Component owner, string key, string name, Type type, int depth)
	{
		Type[] carries;
		msCarries.TryGetValue(key, out carries);
		if (type != typeof(GameObject) && carries == null)
		{
			for (Transform t = owner.transform; t != null; t = t.parent)
			{
				Component above = t.gameObject.GetComponent(type);
				if (above != null) return above;
			}
			carries = new Type[] { type };
		}
		if (depth > 6) return null;
		GameObject parent = owner.gameObject;
		if (type == typeof(UILabel) && (carries == null || carries.Length == 1))
		{
			// A label sits on a button or panel widget, which NGUI reaches as label.parent.
			parent = Create(parent, name + "Button", new Type[] { typeof(UISprite), typeof(BoxCollider) }, depth + 1);
		}
		GameObject go = carries == null ? Child(parent, name) : Create(parent, name, carries, depth + 1);
		if (msHidden.Contains(key)) go.SetActive(false);
		return type == typeof(GameObject) ? (object)go : go.GetComponent(type);
	}

	private static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}
}
