// The game's scenes as the host builds them (see SceneBuilder): the first scene's objects, then
// each scene the code loads by name.
using System;
using UnityEngine;

public static class Scenes
{
	static Scenes()
	{
		SceneBuilder.msScenes["LoginScene"] = new System.Collections.Generic.List<Type[]>
		{
			new Type[] { typeof(LoginFunction) },
		};
		SceneBuilder.msCarries["LoginFunction.mCodeManage"] = new Type[] { typeof(CodeManage) };
	}

	/// <summary>
	/// The first scene: GameManager with its inspector values, and the MessageBox. Net loads
	/// LoginScene or, with a stored account, logs in once the version check is done.
	/// </summary>
	public static void Boot(string ip, int port, string version)
	{
		Engine.SceneBuilder = SceneBuilder.Load;
		GameObject box = SceneBuilder.Create(null, "MessageBox", new Type[] { typeof(MessageBox) }, 0);
		GameObject go = new GameObject("GameManager");
		go.SetActive(false);
		GameManager manager = go.AddComponent<GameManager>();
		manager.mLoginIp = ip;
		manager.mLoginPort = port;
		manager.mVersion = version;
		go.SetActive(true);
	}
}
