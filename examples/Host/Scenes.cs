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
		// Each form's inputs sit under its panel; the register panel opens on its button.
		SceneBuilder.msHidden.Add("LoginFunction.mRegisterPanel");
		SceneBuilder.msWire[typeof(LoginFunction)] = c =>
		{
			LoginFunction login = (LoginFunction)c;
			Under(login.mLoginPanel, login.mLoginAcount, login.mLoginCode);
			Under(login.mRegisterPanel, login.mRegisterAcount, login.mRegisterCode, login.mRegisterCode2);
		};
		SceneBuilder.msScenes["MainScene"] = new List<Type[]>();
		SceneBuilder.msScenes["TableScene"] = new List<Type[]>();
		// The lobby: UIManage and the panels it opens; each part adds what its panels hold.
		Add("MainScene", typeof(UIManage));
		SceneBuilder.msWire[typeof(UIManage)] = c => ((UIManage)c).mSplashScreen.AddOnFinished(((UIManage)c).OnSplashFinished);
		Panel("mInfoPanel", typeof(PlayerInfoUI));
		Panel("mSettingPanel", typeof(MusicControl));
		Panel("mFrienPanel", typeof(FriendPanelUI));
		Panel("mRankPanel", typeof(RankPanelUI));
		Panel("mShopPanel", typeof(StorePanelUI));
		Panel("mRewardPanel", typeof(RewardUI));
		Panel("mNoticePanel", typeof(NotifyPanelUI));
		Panel("mPersonalRoom", typeof(PersonalRoomUI));
		Panel("mMatchRoom", typeof(MatchRoomUI));
		Panel("mPhoneBound", typeof(PhoneBound));
		SceneBuilder.msCarries["UIManage.mMainPanel"] = new Type[] { typeof(RoomMgr) };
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

	/// <summary>A lobby panel of UIManage: hidden until its button opens it.</summary>
	static void Panel(string field, params Type[] types)
	{
		SceneBuilder.msCarries["UIManage." + field] = types;
		SceneBuilder.msHidden.Add("UIManage." + field);
	}

	/// <summary>Moves each part (with the button a label sits on) from beside the panel to under it.</summary>
	static void Under(GameObject panel, params Component[] parts)
	{
		foreach (Component part in parts)
		{
			Transform t = part.transform;
			while (t.parent != panel.transform.parent) t = t.parent;
			t.parent = panel.transform;
		}
	}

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
