// The game's scenes as the host builds them (see SceneBuilder): the first scene's objects, then
// each scene the code loads by name. Each part of the game lists its objects in its own file.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static Scenes()
	{
		SceneBuilder.msScenes["LoginScene"] = new List<Type[]>
		{
			new Type[] { typeof(LoginFunction) },
		};
		SceneBuilder.msCarries["LoginFunction.mCodeManage"] = new Type[] { typeof(CodeManage) };
		SceneBuilder.msScenes["MainScene"] = new List<Type[]>();
		SceneBuilder.msScenes["TableScene"] = new List<Type[]>();
		AddLobby();
		AddFriends();
		AddStore();
		AddRooms();
		AddTable();
	}

	static partial void AddLobby();
	static partial void AddFriends();
	static partial void AddStore();
	static partial void AddRooms();
	static partial void AddTable();

	/// <summary>Adds an object with these components to a scene.</summary>
	static void Add(string scene, params Type[] types)
	{
		SceneBuilder.msScenes[scene].Add(types);
	}

	/// <summary>
	/// The first scene: GameManager with its inspector values, and the MessageBox. Net loads
	/// LoginScene or, with a stored account, logs in once the version check is done.
	/// </summary>
	public static void Boot(string ip, int port, string version)
	{
		Engine.SceneBuilder = SceneBuilder.Load;
		SceneBuilder.Create(null, "MessageBox", new Type[] { typeof(MessageBox) }, 0);
		GameObject go = new GameObject("GameManager");
		go.SetActive(false);
		GameManager manager = go.AddComponent<GameManager>();
		manager.mLoginIp = ip;
		manager.mLoginPort = port;
		manager.mVersion = version;
		go.SetActive(true);
	}
}
