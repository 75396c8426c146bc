// Stand-in of the Unity engine (namespace UnityEngine) for running the game outside Unity.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool mEnabled = true;

		// Setting it on an active object calls OnEnable / OnDisable.
		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value)
					return;
				mEnabled = value;
				if (mGameObject != null)
					Engine.Refresh(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Debug.Log(message);
		// Runs the first step now, the rest from the frame loop.
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class Camera : Behaviour
	{
		// The first enabled camera on an active object, or null.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Objects)
				{
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled && go.activeInHierarchy)
						return cam;
				}
				return null;
			}
		}

		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public float orthographicSize { get; set; } = 5f;

		// There is no projection here: the point comes back unchanged.
		public Vector3 WorldToScreenPoint(Vector3 position) => position;
	}

	// Sound is a device: a clip is only a named object.
	public class AudioClip : Object
	{
	}

	public class Texture2D : Object
	{
		public Texture2D(int width, int height)
		{
		}
	}

	public class YieldInstruction
	{
	}

	// A running coroutine; yield it from another coroutine to wait for its end.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mOwner;
		internal IEnumerator mRoutine;
		internal object mWait;
		internal bool mDone;
		internal int mStartTick;
	}

	// A pending level load; done once the next frame has loaded the level.
	public class AsyncOperation : YieldInstruction
	{
		internal bool mDone;

		public bool isDone => mDone;
	}

	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	// AddComponent first adds the required component when the object lacks it.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type mType;

		public RequireComponent(Type requiredComponent)
		{
			mType = requiredComponent;
		}
	}

	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
