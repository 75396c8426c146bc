// Stand-in of the Unity engine (namespace UnityEngine) for running the game outside Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	// Base of everything the engine owns. A destroyed object equals null and tests false, as in Unity.
	public class Object
	{
		string mName = "";
		internal bool mDestroyed;
		internal bool mDying;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() => mName;
		internal virtual void SetName(string value) => mName = value ?? "";
		internal static bool IsNull(Object obj) => ReferenceEquals(obj, null) || obj.mDestroyed;
		internal Object CopyMembers() => (Object)MemberwiseClone();

		public static implicit operator bool(Object obj) => !IsNull(obj);
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a);
			bool bNull = IsNull(b);
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public override bool Equals(object other) => other == null ? IsNull(this) : ReferenceEquals(this, other);
		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		// Deferred like Unity's: the object goes at the end of the current frame.
		public static void Destroy(Object obj) => Engine.QueueDestroy(obj);
		public static Object Instantiate(Object original) => Engine.Clone(original);
		public static void DontDestroyOnLoad(Object target) => Engine.Keep(target);
	}

	public sealed class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		internal Transform mTransform;
		internal bool mActiveSelf = true;
		internal bool mKept;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			mTransform = new Transform();
			mTransform.mGameObject = this;
			mComponents.Add(mTransform);
			Engine.Register(this);
		}

		public Transform transform => mTransform;
		public bool activeSelf => mActiveSelf;

		public bool activeInHierarchy
		{
			get
			{
				if (mDestroyed || mDying || !mActiveSelf)
					return false;
				return mTransform.mParent == null || mTransform.mParent.mGameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			// Here a destroyed object is ignored without error, unlike Unity, where calling
			// SetActive on a destroyed GameObject throws MissingReferenceException.
			if (mDestroyed || mActiveSelf == value)
				return;
			mActiveSelf = value;
			Engine.RefreshTree(this);
		}

		// First component that is a T (subclasses and interfaces included), or null.
		public T GetComponent<T>()
		{
			foreach (Component c in mComponents)
				if (!c.mDestroyed && c is T)
					return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in mComponents)
				if (!c.mDestroyed && c is T)
					found.Add((T)(object)c);
			return found.ToArray();
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents)
				if (!c.mDestroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}

		// This object, then its parents; as in Unity only active objects count.
		public T GetComponentInParent<T>()
		{
			for (Transform t = mTransform; t != null; t = t.mParent)
			{
				T found = t.mGameObject.activeInHierarchy ? t.mGameObject.GetComponent<T>() : default(T);
				if (found != null)
					return found;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component => (T)Engine.AddComponent(this, typeof(T));
		public Component AddComponent(Type componentType) => Engine.AddComponent(this, componentType);
		public void SendMessage(string methodName) => Engine.SendMessage(this, methodName, null, false);
		public void SendMessage(string methodName, object value) => Engine.SendMessage(this, methodName, value, true);
	}

	public class Component : Object
	{
		internal GameObject mGameObject;
		internal bool mAwoken;
		internal bool mStarted;
		internal bool mEnabledCalled;

		public GameObject gameObject => mGameObject;
		public Transform transform => mGameObject == null ? null : mGameObject.mTransform;
		// Unity 4 shortcut for GetComponent<Camera>().
		public Camera camera => GetComponent<Camera>();

		internal override string GetName() => mGameObject != null ? mGameObject.name : base.GetName();

		internal override void SetName(string value)
		{
			if (mGameObject != null)
				mGameObject.name = value;
			else
				base.SetName(value);
		}

		public T GetComponent<T>() => mGameObject.GetComponent<T>();
		public T[] GetComponents<T>() => mGameObject.GetComponents<T>();
		public Component GetComponent(Type type) => mGameObject.GetComponent(type);
		public T GetComponentInParent<T>() => mGameObject.GetComponentInParent<T>();
		public void SendMessage(string methodName) => mGameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => mGameObject.SendMessage(methodName, value);
	}

	// Place in the hierarchy. Rotation is stored, not applied: position adds the local positions
	// scaled by the parents' scales. Setting parent keeps the local values.
	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		Vector3 WorldScale() => mParent == null ? localScale : Scale(mParent.WorldScale(), localScale);
		static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		static float Div(float a, float b) => b == 0f ? 0f : a / b;

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.position + Scale(mParent.WorldScale(), localPosition); }
			set
			{
				if (mParent == null)
				{
					localPosition = value;
					return;
				}
				Vector3 d = value - mParent.position;
				Vector3 s = mParent.WorldScale();
				localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
			}
		}

		public Transform parent
		{
			get { return mParent; }
			// Assigning a parent leaves localPosition untouched, so the world position moves with
			// the new parent, unlike Unity, whose parent setter keeps the world position and
			// adjusts the local values.
			set
			{
				Transform target = IsNull(value) ? null : value;
				for (Transform t = target; t != null; t = t.mParent)
					if (ReferenceEquals(t, this))
						return;
				if (ReferenceEquals(target, mParent))
					return;
				if (mParent != null)
					mParent.mChildren.Remove(this);
				mParent = target;
				if (target != null)
					target.mChildren.Add(this);
				Engine.RefreshTree(mGameObject);
			}
		}

		public int childCount => mChildren.Count;

		// Enumerates a snapshot, so children may be moved or destroyed meanwhile.
		public IEnumerator GetEnumerator() => mChildren.ToArray().GetEnumerator();
	}
}
