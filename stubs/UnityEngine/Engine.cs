// Stand-in of the Unity engine (namespace UnityEngine) for running the game outside Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	// The frame loop and object registry (stand-in only; the host program and tests drive it).
	public static class Engine
	{
		// Called with the level name when a level loads, to build that scene's objects.
		public static Action<string> SceneBuilder;
		// Rethrow exceptions of message methods instead of logging them (tests).
		public static bool ThrowErrors;

		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static List<GameObject> msObjects = new List<GameObject>();
		static List<Component> msUnstarted = new List<Component>();
		static List<Coroutine> msCoroutines = new List<Coroutine>();
		static List<Object> msDestroyQueue = new List<Object>();
		static List<AsyncOperation> msLoads = new List<AsyncOperation>();
		static string msPendingLevel;
		static int msTick;
		static Dictionary<(Type, string, int), MethodInfo> msMethods = new Dictionary<(Type, string, int), MethodInfo>();
		static Dictionary<Type, FieldInfo[]> msFields = new Dictionary<Type, FieldInfo[]>();
		static HashSet<KeyCode> msPressed = new HashSet<KeyCode>();
		static HashSet<KeyCode> msHeld = new HashSet<KeyCode>();
		static HashSet<KeyCode> msHeldBefore = new HashSet<KeyCode>();
		static HashSet<KeyCode> msKeys = new HashSet<KeyCode>();
		static HashSet<KeyCode> msKeysDown = new HashSet<KeyCode>();

		// One frame: pending level load, Start, FixedUpdate, Update, coroutines,
		// LateUpdate, then the objects destroyed during the frame go.
		public static void Tick()
		{
			msTick++;
			msKeys.Clear();
			msKeys.UnionWith(msPressed);
			msKeys.UnionWith(msHeld);
			msKeysDown.Clear();
			msKeysDown.UnionWith(msPressed);
			foreach (KeyCode key in msHeld)
				if (!msHeldBefore.Contains(key))
					msKeysDown.Add(key);
			msPressed.Clear();
			FlushDestroyed();
			if (msPendingLevel != null)
				LoadPendingLevel();
			foreach (Component c in msUnstarted.ToArray())
			{
				if (c.mDestroyed || c.mEnabledCalled)
					msUnstarted.Remove(c);
				if (!c.mDestroyed && c.mEnabledCalled)
				{
					c.mStarted = true;
					Call(c, "Start");
				}
			}
			CallAll("FixedUpdate");
			CallAll("Update");
			RunCoroutines();
			CallAll("LateUpdate");
			FlushDestroyed();
			msKeysDown.Clear();
			msKeys.Clear();
			msKeys.UnionWith(msHeld);
			msHeldBefore.Clear();
			msHeldBefore.UnionWith(msHeld);
			Time.frameCount++;
			Time.time += Time.deltaTime;
		}

		// All live GameObjects, roots and children, in creation order.
		public static IEnumerable<GameObject> Objects
		{
			get
			{
				foreach (GameObject go in msObjects.ToArray())
					if (!go.mDestroyed)
						yield return go;
			}
		}

		// First live component that is a T, active or not; null if none.
		public static T Find<T>() where T : class
		{
			List<T> all = FindAll<T>();
			return all.Count > 0 ? all[0] : null;
		}

		public static List<T> FindAll<T>() where T : class
		{
			List<T> list = new List<T>();
			foreach (GameObject go in msObjects)
				foreach (Component c in go.mComponents)
					if (!c.mDestroyed && c is T)
						list.Add(c as T);
			return list;
		}

		// Destroys everything (kept objects too) and clears the engine state and SceneBuilder.
		public static void Reset()
		{
			try
			{
				msDestroyQueue.Clear();
				foreach (GameObject go in msObjects.ToArray())
					if (go.mTransform.mParent == null)
						DestroyObject(go);
			}
			finally
			{
				foreach (GameObject go in msObjects)
					go.mDestroyed = true;
				msObjects.Clear();
				msUnstarted.Clear();
				msCoroutines.Clear();
				msDestroyQueue.Clear();
				msLoads.Clear();
				msPendingLevel = null;
				foreach (HashSet<KeyCode> keys in new[] { msPressed, msHeld, msHeldBefore, msKeys, msKeysDown })
					keys.Clear();
				PlayerPrefs.DeleteAll();
				SceneBuilder = null;
				Application.loadedLevelName = "";
				Application.quitRequested = false;
				Time.frameCount = 0;
				Time.time = 0f;
				Time.deltaTime = 0.02f;
			}
		}

		// The key is down (GetKey and GetKeyDown) during the next frame only.
		public static void PressKey(KeyCode key) => msPressed.Add(key);

		// Holds or releases a key; GetKeyDown is true on the first frame of the hold.
		public static void HoldKey(KeyCode key, bool held)
		{
			if (held)
				msHeld.Add(key);
			else if (msHeld.Remove(key))
				msKeys.Remove(key);
		}

		internal static bool IsKey(KeyCode key, bool down) => (down ? msKeysDown : msKeys).Contains(key);
		internal static void Register(GameObject go) => msObjects.Add(go);

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (Object.IsNull(go))
				throw new InvalidOperationException("AddComponent on a destroyed GameObject");
			if (type == typeof(Transform))
				return go.mTransform;
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.GetComponent(need.mType) == null)
					AddComponent(go, need.mType);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(go, c);
			Refresh(c);
			return c;
		}

		static void Attach(GameObject go, Component c)
		{
			c.mGameObject = go;
			go.mComponents.Add(c);
			if (c is MonoBehaviour)
				msUnstarted.Add(c);
		}

		// Awake the first time the object is active, then OnEnable / OnDisable as "active in
		// hierarchy and enabled" changes. Only scripts (MonoBehaviour) get the messages.
		internal static void Refresh(Component c)
		{
			GameObject go = c.mGameObject;
			if (go == null || c.mDestroyed)
				return;
			bool script = c is MonoBehaviour;
			if (!c.mAwoken && !c.mDying && go.activeInHierarchy)
			{
				c.mAwoken = true;
				if (script)
					Call(c, "Awake");
			}
			Behaviour b = c as Behaviour;
			bool live = c.mAwoken && !c.mDying && !c.mDestroyed && go.activeInHierarchy && (b == null || b.enabled);
			if (live != c.mEnabledCalled)
			{
				c.mEnabledCalled = live;
				if (script)
					Call(c, live ? "OnEnable" : "OnDisable");
			}
		}

		internal static void RefreshTree(GameObject go)
		{
			foreach (Component c in go.mComponents.ToArray())
				Refresh(c);
			foreach (Transform child in go.mTransform.mChildren.ToArray())
				RefreshTree(child.mGameObject);
		}

		internal static void Keep(Object target)
		{
			Transform t = target is Component ? ((Component)target).transform : (target as GameObject)?.mTransform;
			while (t != null && t.mParent != null)
				t = t.mParent;
			if (t != null)
				t.mGameObject.mKept = true;
		}

		internal static void QueueDestroy(Object obj)
		{
			if (!Object.IsNull(obj) && !obj.mDying && !msDestroyQueue.Contains(obj))
				msDestroyQueue.Add(obj);
		}

		static void FlushDestroyed()
		{
			while (msDestroyQueue.Count > 0)
			{
				Object obj = msDestroyQueue[0];
				msDestroyQueue.RemoveAt(0);
				if (obj is GameObject)
					DestroyObject((GameObject)obj);
				else if (obj is Transform)
					Debug.LogError("Destroying a Transform is not allowed: " + obj.name);
				else if (obj is Component)
					DestroyComponent((Component)obj);
				else
					obj.mDestroyed = true;
			}
		}

		static void Collect(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.mTransform.mChildren)
				Collect(child.mGameObject, tree);
		}

		// OnDisable then OnDestroy for the object and its children, then they are gone.
		static void DestroyObject(GameObject go)
		{
			if (go.mDestroyed || go.mDying)
				return;
			List<GameObject> tree = new List<GameObject>();
			Collect(go, tree);
			foreach (GameObject g in tree)
				g.mDying = true;
			foreach (GameObject g in tree)
				foreach (Component c in g.mComponents.ToArray())
					Refresh(c);
			foreach (GameObject g in tree)
				foreach (Component c in g.mComponents.ToArray())
					if (c.mAwoken && c is MonoBehaviour)
						Call(c, "OnDestroy");
			foreach (GameObject g in tree)
			{
				g.mDestroyed = true;
				g.mComponents.ForEach(c => c.mDestroyed = true);
				msObjects.Remove(g);
			}
			go.mTransform.mParent?.mChildren.Remove(go.mTransform);
			go.mTransform.mParent = null;
		}

		static void DestroyComponent(Component c)
		{
			if (c.mDestroyed || c.mDying)
				return;
			c.mDying = true;
			Refresh(c);
			if (c.mAwoken && c is MonoBehaviour)
				Call(c, "OnDestroy");
			c.mDestroyed = true;
			c.mGameObject.mComponents.Remove(c);
		}

		internal static AsyncOperation RequestLevel(string name)
		{
			msPendingLevel = name;
			AsyncOperation op = new AsyncOperation();
			msLoads.Add(op);
			return op;
		}

		static void LoadPendingLevel()
		{
			string level = msPendingLevel;
			msPendingLevel = null;
			Application.loadedLevelName = level;
			foreach (GameObject go in msObjects.ToArray())
				if (go.mTransform.mParent == null && !go.mKept)
					DestroyObject(go);
			FlushDestroyed();
			SceneBuilder?.Invoke(level);
			// Unity 4 then tells every active object that the level has loaded.
			foreach (GameObject go in msObjects.ToArray())
				SendMessage(go, "OnLevelWasLoaded", 0, true);
			msLoads.ForEach(op => op.mDone = true);
			msLoads.Clear();
		}

		static void CallAll(string method)
		{
			foreach (GameObject go in msObjects.ToArray())
				foreach (Component c in go.mComponents.ToArray())
					if (c.mStarted && c.mEnabledCalled && !c.mDestroyed)
						Call(c, method);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { mOwner = owner, mRoutine = routine, mStartTick = msTick };
			msCoroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			try
			{
				if (!co.mRoutine.MoveNext())
				{
					Finish(co);
					return;
				}
				co.mWait = co.mRoutine.Current;
			}
			catch (Exception e)
			{
				Finish(co);
				Report(co.mOwner, "coroutine " + co.mRoutine.GetType().Name, e);
				return;
			}
			if (co.mWait is IEnumerator)
				co.mWait = StartCoroutine(co.mOwner, (IEnumerator)co.mWait);
		}

		static void Finish(Coroutine co)
		{
			co.mDone = true;
			msCoroutines.Remove(co);
		}

		// null, a number or anything else waits one frame.
		static bool Ready(Coroutine co)
		{
			if (co.mWait is WWW)
				return ((WWW)co.mWait).isDone;
			if (co.mWait is Coroutine)
				return ((Coroutine)co.mWait).mDone;
			if (co.mWait is AsyncOperation)
				return ((AsyncOperation)co.mWait).isDone;
			return true;
		}

		// Coroutines wait while their object is inactive and end when it is destroyed.
		static void RunCoroutines()
		{
			foreach (Coroutine co in msCoroutines.ToArray())
			{
				if (co.mDone)
					continue;
				if (Object.IsNull(co.mOwner) || Object.IsNull(co.mOwner.mGameObject))
					Finish(co);
				else if (co.mStartTick != msTick && co.mOwner.mGameObject.activeInHierarchy && Ready(co))
					Step(co);
			}
		}

		// Instance method of that name and parameter count, public or not, declared in the class or
		// a base class (the engine's own classes excluded); cached per type.
		static MethodInfo FindMethod(Type type, string name, int argc)
		{
			MethodInfo found;
			if (msMethods.TryGetValue((type, name, argc), out found))
				return found;
			for (Type t = type; found == null && t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
				found = Array.Find(t.GetMethods(Declared), m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc);
			msMethods[(type, name, argc)] = found;
			return found;
		}

		internal static void Call(Component c, string method)
		{
			MethodInfo m = FindMethod(c.GetType(), method, 0);
			if (m != null)
				Invoke(c, m, null);
		}

		// With a value, a one-parameter method is preferred, else a method without parameters.
		static void Send(Component c, string method, object value, bool hasValue)
		{
			MethodInfo m = hasValue ? FindMethod(c.GetType(), method, 1) : null;
			if (m != null)
				Invoke(c, m, new object[] { value });
			else
				Call(c, method);
		}

		// Calls the method on every script of the object; inactive objects get nothing.
		internal static void SendMessage(GameObject go, string method, object value, bool hasValue)
		{
			if (Object.IsNull(go) || !go.activeInHierarchy)
				return;
			foreach (Component c in go.mComponents.ToArray())
				if (!c.mDestroyed && c is MonoBehaviour)
					Send(c, method, value, hasValue);
		}

		static void Invoke(Component c, MethodInfo m, object[] args)
		{
			try
			{
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Report(c, m.Name, e);
			}
		}

		static void Report(object owner, string method, Exception e)
		{
			if (ThrowErrors)
				ExceptionDispatchInfo.Capture(e).Throw();
			Console.Error.WriteLine("Exception in " + owner.GetType().Name + "." + method + ": " + e);
		}

		// Copies a GameObject with its children and components. Every field is copied member-wise;
		// references into the copied hierarchy (also inside arrays and List<T>) point at the copies.
		// Arrays and List<T> are new containers; other references are shared.
		internal static Object Clone(Object original)
		{
			if (Object.IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is Component ? ((Component)original).mGameObject : original as GameObject;
			if (source == null)
				return original.CopyMembers();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			RefreshTree(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			Transform t = go.mTransform;
			Transform st = source.mTransform;
			go.mActiveSelf = source.mActiveSelf;
			t.localPosition = st.localPosition;
			t.localScale = st.localScale;
			t.localRotation = st.localRotation;
			t.mParent = parent;
			parent?.mChildren.Add(t);
			map[source] = go;
			map[st] = t;
			foreach (Component c in source.mComponents)
				if (!(c is Transform) && !c.mDestroyed)
				{
					// Not constructed: every field is copied before Awake.
					Component n = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
					Attach(go, n);
					map[c] = n;
				}
			foreach (Transform child in st.mChildren)
				if (!child.mGameObject.mDestroyed)
					CopyTree(child.mGameObject, t, map);
			return go;
		}

		static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
			{
				FieldInfo[] fields;
				if (!msFields.TryGetValue(t, out fields))
					msFields[t] = fields = t.GetFields(Declared);
				foreach (FieldInfo f in fields)
					f.SetValue(target, Remap(f.GetValue(source), map));
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (value is Object)
				return map.TryGetValue((Object)value, out mapped) ? mapped : value;
			Array array = value as Array;
			if (array != null && array.Rank == 1)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; ++i)
					copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value)
					copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}
}
