// Replaces the NGUI helper calls the game makes (AddChild, PlaySound), written from the game's calls.
using UnityEngine;

public static class NGUITools
{
	/// <summary>Clones prefab under parent, at local zero position, unit scale and no rotation.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(0f, 0f, 0f);
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	/// <summary>Sound is a device: this plays nothing and writes nothing.</summary>
	public static void PlaySound(AudioClip clip)
	{
	}
}
