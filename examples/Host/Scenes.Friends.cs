// The friend panel (friends, requests and mail, each a grid of rows made from a prefab, with the
// detail, mail and reader panels beside the grids), the lobby's broadcast line and match ticker.
using System;
using UnityEngine;

public static partial class Scenes
{
	static partial void AddFriends()
	{
		SceneBuilder.msBeside[typeof(FriendGridUI)] = new Type[] { typeof(UIGrid) };
		SceneBuilder.msBeside[typeof(FriendAddUI)] = new Type[] { typeof(UIGrid) };
		SceneBuilder.msBeside[typeof(FriendEmailUI)] = new Type[] { typeof(UIGrid) };
		SceneBuilder.msHidden.Add("FriendPanelUI.mAddFriendIcon");
		SceneBuilder.msHidden.Add("FriendPanelUI.mEmaiIcon");
		SceneBuilder.msHidden.Add("FriendGridUI.mFriendDetail");
		SceneBuilder.msHidden.Add("FriendGridUI.mSendpanel");
		SceneBuilder.msHidden.Add("FriendAddUI.mFriendDetail");
		SceneBuilder.msHidden.Add("FriendEmailUI.mEmailDetail");
		// A grid's children are its rows (it destroys them all when it redraws), so the panels a
		// grid opens sit beside it, and its row is a prefab.
		SceneBuilder.msWire[typeof(FriendGridUI)] = c =>
		{
			FriendGridUI grid = (FriendGridUI)c;
			Beside(grid, grid.mFriendDetail, grid.mSendpanel);
			grid.mFriendItem = RowPrefab(grid.mFriendItem, typeof(FriendItem));
		};
		SceneBuilder.msWire[typeof(FriendAddUI)] = c =>
		{
			FriendAddUI grid = (FriendAddUI)c;
			Beside(grid, grid.mFriendDetail, grid.mAddPlayerid);
			grid.mAddFriendItem = RowPrefab(grid.mAddFriendItem, typeof(FriendAddItem));
		};
		SceneBuilder.msWire[typeof(FriendEmailUI)] = c =>
		{
			FriendEmailUI grid = (FriendEmailUI)c;
			Beside(grid, grid.mEmailDetail);
			grid.mMessageItem = RowPrefab(grid.mMessageItem, typeof(FriendEmailItem));
		};
		// Row buttons: friend 0 delete, 1 mail, 2 id, 3 name; request 0 decline, 1 accept, 2 id,
		// 3 name; mail 0 delete, 1 read.
		SceneBuilder.msArrayLength["FriendItem.m_Buttons"] = 4;
		SceneBuilder.msArrayLength["FriendAddItem.m_Buttons"] = 4;
		SceneBuilder.msArrayLength["FriendEmailItem.m_Buttons"] = 2;
		SceneBuilder.msCarries["FriendItem.m_Buttons"] = new Type[] { typeof(ClickEnableWidget), typeof(UILabel) };
		SceneBuilder.msCarries["FriendAddItem.m_Buttons"] = new Type[] { typeof(ClickEnableWidget), typeof(UILabel) };
		SceneBuilder.msWire[typeof(FriendItem)] = c => Number(((FriendItem)c).m_Buttons);
		SceneBuilder.msWire[typeof(FriendAddItem)] = c => Number(((FriendAddItem)c).m_Buttons);
		SceneBuilder.msWire[typeof(FriendEmailItem)] = c => Number(((FriendEmailItem)c).m_Buttons);
		// The lobby's broadcast line, the trumpet input that sends to it (its id 7) and match ticker.
		Add("MainScene", typeof(GlobalMsgUI));
		Add("MainScene", typeof(ChatPanel));
		Add("MainScene", typeof(MatchMessageUI));
		SceneBuilder.msBeside[typeof(MatchMessageUI)] = new Type[] { typeof(UILabel) };
		SceneBuilder.msBeside[typeof(ChatDataUI)] = new Type[] { typeof(UITextList) };
	}

	static void Beside(Component grid, params Component[] panels)
	{
		foreach (Component panel in panels)
		{
			panel.transform.parent = grid.transform.parent;
		}
	}

	static GameObject RowPrefab(GameObject filled, Type row)
	{
		UnityEngine.Object.Destroy(filled);
		return SceneBuilder.Prefab(row);
	}

	static void Number(ClickEnableWidget[] buttons)
	{
		for (int i = 0; i < buttons.Length; ++i)
		{
			buttons[i].mID = i;
		}
	}
}
