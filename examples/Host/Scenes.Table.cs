// TableScene: the main player's table view with the hand and its panels, the three seats, the
// centre of the table, the menu with the chat panel, and the player info popup.
using System;
using UnityEngine;

public static partial class Scenes
{
	static partial void AddTable()
	{
		Add("TableScene", typeof(MainPlayerTableUI));
		Add("TableScene", typeof(CardTableUI));
		Add("TableScene", typeof(PlayerUI));
		Add("TableScene", typeof(PlayerUI));
		Add("TableScene", typeof(PlayerUI));
		Add("TableScene", typeof(TableMenuMange));
		Add("TableScene", typeof(TablePlayerInfo));
		Add("TableScene", typeof(SoundMgr));
		foreach (string panel in new string[] { "mSelectTongPanel", "mHuCardPanel", "mQingHuPanel", "mSwapTongPanel", "mOutCardButton", "mHostingPanel", "mPersonalRoomId" })
		{
			SceneBuilder.msHidden.Add("MainPlayerTableUI." + panel);
		}
		foreach (string panel in new string[] { "PlayerUI.mDoubleObject", "PlayerUI.mClockUI", "PlayerUI.mFaceAnimation", "PlayerUI.mChatUI",
			"TableMenuMange.mSmallMenu", "TableMenuMange.mHosting", "TableMenuMange.mSmallReward", "TableMenuMange.mChat", "TablePlayerInfo.mFriendInfo" })
		{
			SceneBuilder.msHidden.Add(panel);
		}
		SceneBuilder.msCarries["PlayerUI.mReady"] = new Type[] { typeof(PlayerReady) };
		SceneBuilder.msCarries["SwapTongPanel.mGroupPanel"] = new Type[] { typeof(SwapTongGroupPanel), typeof(UIGrid) };
		SceneBuilder.msCarries["TongGroup.mButton"] = new Type[] { typeof(TongButton) };
		SceneBuilder.msArrayLength["TongGroup.mCardSprites"] = 5;
		SceneBuilder.msArrayLength["QingHuPanel.mPlayerInfos"] = 3;
		SceneBuilder.msArrayLength["TablePlayerInfo.mBtn"] = 2;
		SceneBuilder.msArrayLength["CardGroup.mCardSprites"] = 8;
		// The seats in scene order show seat 0 (the local player), 1 and 2.
		int seat = 0;
		SceneBuilder.msWire[typeof(PlayerUI)] = c =>
		{
			PlayerUI player = (PlayerUI)c;
			player.mShowIndex = seat++ % 3;
			Under(player.mHead, player.mHeadSprite);
		};
		// The out button plays the selected card with id 1.
		SceneBuilder.msWire[typeof(MainPlayerTableUI)] = c => ((MainPlayerTableUI)c).mOutCardButton.mID = 1;
		// The popup's labels, head and buttons sit under mFriendInfo, which its close hides.
		SceneBuilder.msWire[typeof(TablePlayerInfo)] = c =>
		{
			TablePlayerInfo info = (TablePlayerInfo)c;
			Under(info.mFriendInfo, info.mNamelable, info.mSexlable, info.mTitlelable, info.mWinlable, info.mHeadImage,
				info.mMoneylabel0, info.mMoneylabel, info.mBtn[0].transform, info.mBtn[1].transform);
		};
		// The chat panel shows the table's chat history.
		SceneBuilder.msCarries["TableMenuMange.mChat"] = new Type[] { typeof(ChatPanel), typeof(ChatDataUI) };
		// The meld rows and the played-card columns are prefabs.
		SceneBuilder.msWire[typeof(TongPanel)] = c => ((TongPanel)c).TongZuType = Row();
		SceneBuilder.msWire[typeof(HuPanel)] = c => ((HuPanel)c).TongZuType = Row();
		SceneBuilder.msWire[typeof(QingHuPanel)] = c => ((QingHuPanel)c).TongZuType = Row();
		SceneBuilder.msWire[typeof(DisplayGroup)] = c => ((DisplayGroup)c).TongZuType = Row();
		SceneBuilder.msWire[typeof(SwapTongGroupPanel)] = c => ((SwapTongGroupPanel)c).TongZuType = Row();
		// The clips are assets: empty ones, as many as SoundMgr indexes (card clips up to 26).
		SceneBuilder.msWire[typeof(SoundMgr)] = c =>
		{
			SoundMgr s = (SoundMgr)c;
			s.mBoySound = s.mGirlSound = new AudioClip[7];
			s.mBoyCardSound = s.mGirlCardSound = new AudioClip[27];
			s.mBoyTableSound = s.mGirlTableSound = new AudioClip[12];
		};
		SceneBuilder.msWire[typeof(OutedCard)] = c => ((OutedCard)c).CardGroupPrefab = SceneBuilder.Prefab(typeof(CardGroup));
	}

	/// <summary>The prefab of a meld row: TongGroup with its TongButton and five card sprites.</summary>
	static GameObject Row()
	{
		return SceneBuilder.Prefab(typeof(TongGroup));
	}
}
