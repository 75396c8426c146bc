// The rooms' scene objects: the room picker (RoomMgr, on UIManage.mMainPanel), the personal-room
// panel with its create form, row prefab and password box, the match panel, and the match status
// at the table.
using System;
using UnityEngine;

public static partial class Scenes
{
	static partial void AddRooms()
	{
		SceneBuilder.msHidden.Add("RoomMgr.mSmallroom");
		SceneBuilder.msArrayLength["RoomMgr.mBigRoomPlayerNum"] = 4;
		SceneBuilder.msArrayLength["RoomMgr.mSmallRoomPlayerNum"] = 6;
		// Each view holds its own counts (and the table list its room's name).
		SceneBuilder.msWire[typeof(RoomMgr)] = c =>
		{
			RoomMgr rooms = (RoomMgr)c;
			Under(rooms.mBigroom, rooms.mBigRoomPlayerNum);
			Under(rooms.mSmallroom, rooms.mSmallRoomPlayerNum);
			Under(rooms.mSmallroom, rooms.mSmallRoomname);
		};

		SceneBuilder.msCarries["PersonalRoomUI.mCreatNewRoom"] = new Type[] { typeof(PersonalRoomCreate) };
		SceneBuilder.msHidden.Add("PersonalRoomUI.mCreatNewRoom");
		SceneBuilder.msBeside[typeof(PersonalRoomGrid)] = new Type[] { typeof(UIGrid) };
		// Each row has its own password box field; the grid hands every row the panel's one.
		SceneBuilder.msHidden.Add("PersonalRoomItem.mPassword");
		SceneBuilder.msHidden.Add("PersonalRoomItem.mLock");
		SceneBuilder.msWire[typeof(PersonalRoomGrid)] = c =>
		{
			// The grid's children are its rows, so the password box sits beside it in the panel.
			PersonalRoomGrid grid = (PersonalRoomGrid)c;
			grid.mPasswordobj.transform.parent = grid.transform.parent;
			grid.mPasswordobj.gameObject.SetActive(false);
			UnityEngine.Object.Destroy(grid.mPerRoomItem);
			grid.mPerRoomItem = SceneBuilder.Prefab(typeof(PersonalRoomItem));
		};

		SceneBuilder.msArrayLength["MatchRoomUI.mSignUp"] = 2;
		SceneBuilder.msArrayLength["MatchRoomUI.mTime"] = 3;
		SceneBuilder.msArrayLength["MatchRoomUI.mRank"] = 3;
		SceneBuilder.msArrayLength["MatchRoomUI.mGold"] = 3;
		SceneBuilder.msHidden.Add("MatchRoomUI.mJoinMatch");
		SceneBuilder.msHidden.Add("MatchRoomUI.mMatchDetai");
		SceneBuilder.msHidden.Add("MatchRoomUI.mQuikeMatch");

		Add("TableScene", typeof(MatchTableUI));
		SceneBuilder.msArrayLength["MatchTableUI.mInfo"] = 3;
		SceneBuilder.msHidden.Add("MatchTableUI.mMatch");
		SceneBuilder.msHidden.Add("MatchTableUI.Detail");
	}
}
