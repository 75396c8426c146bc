/*
 * Keeps the client's room state for the lobby: per-room lists of small rooms, the match list and
 * the personal rooms, plus the current room, the quick-start room and the chosen table. Setters
 * store the incoming data and refresh whichever UI references are set. Request methods build a
 * message, serialize it and send it through Net.msInstance, and the On* handlers react to the
 * server's answers. A typical entry runs ReqEnterRoom or ReqQuickEnterTable, then
 * OnEnterRoomResult, then ReqEnterTable and ReqJoinRoom, then OnEnterTable. mCurrentRoomID drives
 * all branching: 101–104 are normal rooms, 105 is the match room, 106 is the personal room, and
 * 100 is the value used when leaving them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NetWork;
public class RoomData
{
    /// <summary>
    /// One entry in a room's list. mID is matched against table IDs in ReqEnterTable and
    /// SetRoomPlayerNum. ReqEnterTable checks mMinCore, and FindSuitableID uses mMinCore, mMaxCore
    /// and mBaseCore.
    /// </summary>
    public class SmallRoomInfo
    {
        public UInt32 mGameType;
        public UInt32 mID;
        public UInt32 mRoomLevel;
        public UInt32 mBaseCore;
        public UInt32 mChargeCore;
        public UInt32 mMinCore;
        public UInt32 mMaxCore;
        public UInt32 mNumPlayers;
    }
    /// <summary>
    /// One entry of the match list. Only smallRoomId is read in this class, where ReqEnterTable
    /// matches it against the requested table ID.
    /// </summary>
    public class MatchInfo
    {
        public UInt32 smallRoomId;
        public UInt32 GameType;
        public UInt32 IsStart;
        public UInt32 IsApplyMatch;
        public UInt32 mSoccerNum;
        public UInt32 MaxNum;
        public UInt32 playNum;
        public UInt32 StartTime;
        public UInt32 EndTime;
        public UInt32 RestTime;
        public UInt32 Needplayers;
        public UInt32 MatchNeedFee;
        public string First;
        public string Seccond;
        public string Third;
        public UInt32 Gold1;
        public UInt32 Gold2;
        public UInt32 Gold3;
        public UInt32 Gold4;
        public UInt32 Gold5;
    }
    /// <summary>
    /// FindPersonalTables looks up roomID by its decimal string, and a nonzero isHavePasword makes
    /// ReqEnterPersonalTable refuse an empty password.
    /// </summary>
    public class PersonalRoomInfo
    {
        public UInt32 roomID;
        public UInt32 uType;
        public UInt32 uBaseUum;
        public UInt32 isHavePasword;
        public UInt32 uPlayerNum;
    }
    /// <summary>
    /// Pairs a small room's mID with its player count for SetRoomPlayerNum.
    /// </summary>
    public struct NumPlayerData
    {
        public UInt32 roomID;
        public UInt32 numPlayer;
    }

	public RoomMgr mUI;
    public UIManage mManageUI;
    public PersonalRoomUI mPUI;//私人场房间列表显示
    public MatchRoomUI mMatchUI;//比赛场房间列表显示
    public MatchTableUI mMatchtableUI;//比赛场界面的显示
	/// <summary>
	/// Keyed by room ID, as in mCurrentRoomID or mQuickRoomID; each value is that room's list of
	/// small rooms. SetRoomData replaces the reference with the caller's dictionary.
	/// </summary>
	Dictionary<UInt32,List<SmallRoomInfo>> mRoomInfos = new Dictionary<UInt32,List<SmallRoomInfo>>();
    List<MatchInfo> mListMatch = new List<MatchInfo>();
    List<PersonalRoomInfo> mPlayerPersonalRooms = new List<PersonalRoomInfo>();
	/// <summary>
	/// The room the client is in. SetUI resets it to 100, and the rest of the class branches on it
	/// for normal (101–104), match (105) or personal (106) behaviour.
	/// </summary>
	UInt32 mCurrentRoomID = 100;
    /// <summary>
    /// The room used by quick start. The property setter limits it to 101–104, and
    /// Read/WriteConfigData persist it.
    /// </summary>
    UInt32 mQuickRoomID = 101;
    /// <summary>
    /// Table mID chosen by FindSuitableID while a quick-start room entry is pending; -1 means none.
    /// OnEnterRoomResult uses it and then resets it.
    /// </summary>
    int mQuickEnterTableID = -1;
    int mTableId = -1;
    /// <summary>
    /// A relief-money notice waiting to be shown. A nonzero mSendMoneyTimes marks the notice as
    /// pending, and TipSendMoney clears both fields once it has shown it.
    /// </summary>
    UInt32 mSendMoneyTimes;
    UInt32 mSendMoneyNum;
    public int mShowNotifyDay;

    /// <summary>
    /// Table ID last chosen for entry. ReqJoinRoom sends it and GetCurrentTableId returns it.
    /// </summary>
    UInt32 mEnterSmallRoomID;
    public UInt32 QuickStartRoomID
    {
        get
        {
            return mQuickRoomID;
        }
        set
        {
            // Values outside 101–104 are silently ignored. So when ReqEnterRoom assigns 100, 105
            // or 106, the quick-start room and the UI keep their old value.
            if(value < 101 || value > 104)
                return;
            if(mQuickRoomID != value)
                mQuickRoomID = value;
            if(mUI)
            {
                mUI.QuickRoomID = value;
            }
        }
    }
    public void ReadConfigData(StreamFile file)
    {
        // Reads in the same order WriteConfigData writes. The field is set directly, bypassing the
        // property, so the stored value is not range-checked.
        file.Read(out mQuickRoomID);
        file.Read(out mShowNotifyDay);
    }
    public void WriteConfigData(StreamFile file)
    {
        file.Write(mQuickRoomID);
        file.Write(mShowNotifyDay);
    }
    public void ClearConfigData()
    {
        // Restores the quick-start default, the same 101 used by the field initializer.
        mQuickRoomID = 101;
        mShowNotifyDay = 0;
    }
    /// <summary>
    /// Updates the player counts in one room's list by matching each entry's roomID to a small
    /// room's mID. Entries with no match are skipped. An empty list or unknown room changes nothing
    /// and also skips the UI refresh.
    /// </summary>
    public void SetRoomPlayerNum(UInt32 roomID, List<NumPlayerData> numPlayerList)
    {
        if (numPlayerList == null || numPlayerList.Count == 0)
        {
            return;
        }
        List<SmallRoomInfo> roomInfo = null;
        mRoomInfos.TryGetValue(roomID, out roomInfo);
        if (roomInfo != null)
        { 
            for(int i = 0; i < numPlayerList.Count; i++)
            {
                UInt32 nSamllRoomID = numPlayerList[i].roomID;
                SmallRoomInfo sInfo = null;
                for (int j = 0; j < roomInfo.Count; j++ )
                {
                    if (roomInfo[j].mID == nSamllRoomID)
                    {
                        sInfo = roomInfo[j];
                        break;
                    }
                }
                if (sInfo != null)
                {
                    sInfo.mNumPlayers = numPlayerList[i].numPlayer;
                }
            }
            if (mUI != null)
            {
                mUI.UpdateUI();
            }
        }
    }
    //设置界面指针
	public void SetUI(RoomMgr ui)
	{
		mUI = ui;
		if(mUI != null)
		{
            // Pushes the stored quick-start room to the new UI, drops any pending quick entry and
            // resets the current room to 100.
            mUI.QuickRoomID = mQuickRoomID;
            mQuickEnterTableID = -1;		
            mCurrentRoomID = 100;
            // TipSendMoney only shows its notice while mUI is set, so a notice stored earlier by
            // OnServerSendMoney appears here.
            TipSendMoney();
			mUI.UpdateUI();
		}
	}
    //设置指针
    public void SetUImanage(UIManage ui)
    {
        mManageUI = ui;
    }
	public void SetRoomData(Dictionary<UInt32,List<SmallRoomInfo>> roomInfos)
	{
		// Keeps the caller's dictionary by reference, so later SetRoomPlayerNum calls write into
		// that same data.
		mRoomInfos = roomInfos;
		if(mUI != null)
		{
			mUI.UpdateUI();
		}
	}
	public UInt32 GetRoomPlayernum(UInt32 roomid)
	{
		// Above 100, roomid is a dictionary key and that room must list at least three small
		// rooms. Otherwise it is an index into the current room's list: roomid 2 reads element 2
		// of mRoomInfos[mCurrentRoomID]. A missing key or a short list throws.
		if(roomid > 100)
		{
			//计算稚牌场和斗地主场和经典场总和
			return mRoomInfos[roomid][0].mNumPlayers + mRoomInfos[roomid][1].mNumPlayers + mRoomInfos[roomid][2].mNumPlayers;
		}
		else
		{
			int index = Convert.ToInt32(roomid);
			//计算最小面值的房间人数总和
			return mRoomInfos[mCurrentRoomID][index].mNumPlayers;
		}
	}
	public UInt32 GetRoomMinMoney(UInt32 id)
	{
		// id is a list index, not an mID. A missing current room or an out-of-range index throws.
		int index = Convert.ToInt32(id);
		//获取房间的最低金币
		return mRoomInfos[mCurrentRoomID][index].mMinCore;
	}
    public void SetMatchs(List<MatchInfo> listMatch)
    {
        // Keeps the list by reference and refreshes both match views that are set.
        mListMatch = listMatch;
        if (mMatchUI != null)
        {
            mMatchUI.UpdateUI();
        }
        if (mMatchtableUI != null)
        {
            mMatchtableUI.UpdateUI();
        }
    }
    //设置比赛场界面指针
    public void SetMatchUI(MatchRoomUI ui)
    {
        mMatchUI = ui;
        if (mMatchUI != null)
        {
            mMatchUI.UpdateUI();
        }
    }
    //设置比赛桌子界面指针
    public void SetMatchTableUI(MatchTableUI ui)
    {
        mMatchtableUI = ui;
        if (mMatchtableUI != null)
        {
            mMatchtableUI.UpdateUI();
        }
    }
    public List<MatchInfo> GetMatchInofs()
    {
        return mListMatch;
    }
    //设置私人场界面指针
    public void SetPerUI(PersonalRoomUI ui)
    {
        mPUI = ui;
        if (mPUI != null)
        {
            mPUI.UpdateUI();
        }
    }
    //设置私人房间的数据
    public void SetPersonalRooms(List<PersonalRoomInfo> rooms)
    {
        // Clears the old list before replacing the reference, so anyone still holding the old list
        // from GetPersonalRoom sees it emptied.
        mPlayerPersonalRooms.Clear();
        mPlayerPersonalRooms = rooms;
        if (mPUI != null)
        {
            mPUI.UpdateUI();
        }
    }
    //获取私人房间的数据
    public List<PersonalRoomInfo> GetPersonalRoom()
    {
        return mPlayerPersonalRooms;
    }
	public UInt32 GetCurrentRoomId()
	{
		return mCurrentRoomID;
	}
	public UInt32 GetCurrentTableId()
	{
		// This is the table chosen for entry, recorded before any server reply.
		return mEnterSmallRoomID;
	}
	public List<SmallRoomInfo> GetCurrentRoomInfo()
	{
		List<SmallRoomInfo> res = null;
		// Returns null when mRoomInfos has no key for the current room.
		mRoomInfos.TryGetValue(mCurrentRoomID, out res);
		return res;
	}
    //if change to other room 
	public void ReqEnterRoom(UInt32 RoomID)
	{
        // if you are in current room ,quit directly
		if(mCurrentRoomID == RoomID) 
			return;
		// Leaving for 100 first closes the view of the room being left: the room UI for 101–104,
		// or the match or personal panel for 105 or 106.
		if(RoomID == 100)
		{
            if ((mCurrentRoomID > 100) && (mCurrentRoomID < 105))
            {
                if (mUI != null)
                {
                    //返回大厅
                    mUI.ReturnToMain();
                }
            }
			else if(mCurrentRoomID == 105)
			{
				mManageUI.OnOffMatchRoom();
			}
			else if(mCurrentRoomID == 106)
			{
				mManageUI.OnOffPersonalRoom();
			}
		}
		
		// else enter new room
		mCurrentRoomID = RoomID;
		// The property ignores IDs outside 101–104, so only normal rooms become the quick-start
		// room; the setter also syncs mUI.
		QuickStartRoomID = mCurrentRoomID;
		// Only 101–106 reach the server; entering 100 only changes local state. mCurrentRoomID
		// changes before the reply, and on failure OnEnterRoomResult falls back toward 100.
		if(mCurrentRoomID > 100 && mCurrentRoomID < 107)
		{
			MSG_CLIENT2CENTER_REQ_ENTER_ROOM reqRoom = new MSG_CLIENT2CENTER_REQ_ENTER_ROOM();
			reqRoom.mId = Convert.ToUInt32(FunctionCenterEvent.CLIENT2CENTER_REQ_ENTER_ROOM);
			reqRoom.mAccId = Net.msInstance.GetAccID();
			reqRoom.mRoomID = RoomID;
			int size = 0;
			byte[] _msg = reqRoom.StructToBytes(out size);
			Net.msInstance.SendMessage(_msg, size);
		}
	}

    //on response to ReqEnterRoom 
    public void OnEnterRoomResult(UInt32 uResult)
    {
        // Hides the progress box shown by the room-entry requests.
        MessageBox messageBox = GameManager.sGameFunctionMgr;
        if (messageBox != null)
            messageBox.HideProcess();
        if (uResult != 0)
        {
            if (messageBox != null)
                messageBox.Show(GameManager.ErrorData.GetEnterLeaveRoomError(uResult), MessageBox.DialogType.OK, null, null);
            if (Application.loadedLevelName == "MainScene")
            {            
                ReqEnterRoom(100);
            }
            else
                Application.LoadLevelAsync("MainScene");
        }
        else
        {
            // A quick start stored a table mID. % 4 turns it back into the per-room index, to
            // which ReqEnterTable adds (room − 101) × 4. For example, mID 9 in room 103 gives 9 %
            // 4 = 1, then 1 + 2 × 4 = 9.
            if (mQuickEnterTableID != -1)
            {
                ReqEnterTable(mQuickEnterTableID % 4);
            }
        }
        // Cleared on both success and failure, so a later plain room entry does not trigger a
        // table entry.
        mQuickEnterTableID = -1;
    }

    //报名的响应
    public void OnApplymatchResult(UInt32 result)
    {
        if (GameManager.sGameFunctionMgr != null)
            GameManager.sGameFunctionMgr.HideProcess();
        // Codes 0–5 answer a sign-up and 6–8 a withdrawal. Any other code shows nothing, but the
        // match view still refreshes.
        switch (result)
        {
            case 0://成功
                GameManager.sGameFunctionMgr.Show("报名比赛成功！", MessageBox.DialogType.OK, null, null);
                break;
            case 1://比赛已开始
                GameManager.sGameFunctionMgr.Show("申请失败，比赛已经开始！", MessageBox.DialogType.OK, null, null);
                break;
            case 2://房间未找到
                GameManager.sGameFunctionMgr.Show("申请失败，房间未找到！", MessageBox.DialogType.OK, null, null);
                break;
            case 3://比赛已关闭
                GameManager.sGameFunctionMgr.Show("申请失败，比赛已关闭！", MessageBox.DialogType.OK, null, null);
                break;
            case 4://重复申请
                GameManager.sGameFunctionMgr.Show("申请失败重复报名！", MessageBox.DialogType.OK, null, null);
                break;
            case 5://未知错误
                GameManager.sGameFunctionMgr.Show("申请失败，未知错误！", MessageBox.DialogType.OK, null, null);
                break;
            case 6://退赛成功
                GameManager.sGameFunctionMgr.Show("申请退赛成功！", MessageBox.DialogType.OK, null, null);
                break;
            case 7:
                GameManager.sGameFunctionMgr.Show("未申请比赛，不能退赛！", MessageBox.DialogType.OK, null, null);
                break;
            case 8:
                GameManager.sGameFunctionMgr.Show("申请退赛失败，未知错误！", MessageBox.DialogType.OK, null, null);
                break;
            default:
                break;
        }
        if (mMatchUI != null)
        {
            mMatchUI.UpdateUI();
        }
    }
    //request enter table event
    public void ReqEnterTable(int tableId)
    {
        MessageBox messageBox = GameManager.sGameFunctionMgr;
        string status = string.Empty;
        UInt32 playerMoney = GameManager.msPlayerData.GetPlayerInfo().dwGameMoney;
        UInt32 nBase = 0;
        UInt32 nMinCore = 0;
        UInt32 nMaxCore = 0;
        //比赛场房间报名的进入
        if (tableId == 107)
        {
            MSG_CLIENT2GAME_REQ_ENTER_TABLE ReqEnTable = new MSG_CLIENT2GAME_REQ_ENTER_TABLE();
            ReqEnTable.mId = Convert.ToUInt32(FunctionCenterEvent.CLIENT2GAME_REQ_ENTER_TABLE);
            ReqEnTable.mAccId = Net.msInstance.GetAccID();
            ReqEnTable.mTableID = 19;
            mEnterSmallRoomID = 19;          
            int size = 0;
            byte[] _msg = ReqEnTable.StructToBytes(out size);
            Net.msInstance.SendMessage(_msg, size);
          
            GameManager.sGameFunctionMgr.ShowProcess("正在进入牌桌.......");

            return;
        }
        //普通场房间的进入
        if (mCurrentRoomID > 100 && mCurrentRoomID < 105)
        {
            // Converts the index to an mID: room 101 keeps the index and each later room adds 4,
            // so index 2 in room 102 becomes 6.
            tableId = tableId + (Convert.ToInt32(mCurrentRoomID) - 101) * 4;
            List<SmallRoomInfo> smallRooms = GetCurrentRoomInfo();
            if (smallRooms == null)
                return;
            SmallRoomInfo smallRoom = null;
            // 查找此面值的房间
            for (int i = 0; i < smallRooms.Count; i++)
            {
                if (smallRooms[i].mID == tableId)
                {
                    smallRoom = smallRooms[i];
                    break;
                }
            }
            // An mID missing from the list returns without any message.
            if (smallRoom == null)
            {
                return;
            }
            nMinCore = smallRoom.mMinCore;
            nMaxCore = smallRoom.mMaxCore;
            status = "本房间";
        }
        //比赛场房间的进入
        else if (mCurrentRoomID == 105)
        {
            if (mListMatch == null)
            {
                return;
            }

            MatchInfo match = null;
            // 查找此场次
            for (int i = 0; i < mListMatch.Count; i++)
            {
                if (mListMatch[i].smallRoomId == tableId)
                {
                    match = mListMatch[i];
                    break;
                }
            }
            // The match branch only confirms that the ID exists. nMinCore stays 0, so the money
            // check below always passes here.
            if (match == null)
            {
                return;
            }
            status = "本场比赛";
        }
        else
        {
            return;
        }
        if (playerMoney < nMinCore)
        {

            // Amounts above 10000 are shown in units of 10,000, so 25000 becomes 2.5; exactly
            // 10000 takes the plain branch.
            if (nMinCore > 10000)
            {
                float money = (float)nMinCore;
                money /= 10000.0f;
                status += "最少需要" + money.ToString() + "万金币,您的金币不足，请冲值";
            }
            else
            {
                status += "最少需要" + (nMinCore).ToString() + "金币,您的金币不足，请冲值";
            }
            if (messageBox != null)
                messageBox.Show(status, MessageBox.DialogType.OKCANCEL, EnterStorePanel, null);
        }
        else
        {
            // 进入小房子
            mEnterSmallRoomID = Convert.ToUInt32(tableId);

            //比赛场房间的进入

            if (mCurrentRoomID == 105)
            {
                ReqJoinRoom();

            }
            //普通房间的进入
            else
            {

                ReqJoinRoom();
            }
        }
    }
    /// <summary>
    /// Sends mEnterSmallRoomID, so it must be set first. The progress box it shows is hidden by
    /// OnEnterTable or OnTableError.
    /// </summary>
    private void ReqJoinRoom()
    {
        MSG_CLIENT2GAME_REQ_ENTER_TABLE ReqEnTable = new MSG_CLIENT2GAME_REQ_ENTER_TABLE();
        ReqEnTable.mId = Convert.ToUInt32(FunctionCenterEvent.CLIENT2GAME_REQ_ENTER_TABLE);
        ReqEnTable.mAccId = Net.msInstance.GetAccID();
        ReqEnTable.mTableID = mEnterSmallRoomID;

        int size = 0;
        byte[] _msg = ReqEnTable.StructToBytes(out size);
        Net.msInstance.SendMessage(_msg, size);
        GameManager.sGameFunctionMgr.ShowProcess("正在进入牌桌.......");       
    }
	//on response to ReqEnterTable
	public void OnEnterTable(UInt32 uSeatNumber, UInt32 uGameType, UInt32 uBaseMoney, UInt32 tableid)
	{
		GameManager.sGameFunctionMgr.HideProcess();
		// LoadLevelAsync returns at once, so the state below is set on GameManager while the scene
		// is still loading.
		if(Application.loadedLevelName != "TableScene")
		{
            Application.LoadLevelAsync("TableScene"); 
            GameManager.sGameFunctionMgr.ShowProcess("正在载入牌桌界面......");
		}
        // set jing num
        if (uGameType == 1)
        {
            GameManager.CardLog.JingNum = 5;
            GameManager.CardDef.SetJingType(JingType.FIVE_JING);
        }
        else
        {
            GameManager.CardLog.JingNum = 3;
            GameManager.CardDef.SetJingType(JingType.THREE_JING);
        }
        GameManager.MainPlayer.GameType = uGameType;
        GameManager.MainPlayer.BaseMoney = uBaseMoney;
        GameManager.MainPlayer.TableId = tableid;
		GameManager.MainPlayer.Winratio = GameManager.msPlayerData.GetPlayerWinRatio();
		// Reset runs last, after game type, base money, table and win ratio are on MainPlayer.
		GameManager.PlayerMgr.Reset(uSeatNumber);
	}

    public void OnTableError(UInt32 uResult)
    {
        if (GameManager.sGameFunctionMgr != null)
            GameManager.sGameFunctionMgr.HideProcess();
        // 1000–1004 get fixed texts. 8–11 use GetTableError and leave the player where they are.
        // Any other code also uses GetTableError, but its OK runs ReturnMainScene.
        if(uResult >= 1000 && uResult <1005)
        {
            switch(uResult)
            {
                case 1000: GameManager.sGameFunctionMgr.Show("比赛还未开始", MessageBox.DialogType.OK, null, null); break;
                case 1001: GameManager.sGameFunctionMgr.Show("比赛已经关闭", MessageBox.DialogType.OK, null, null); break;
                case 1002: GameManager.sGameFunctionMgr.Show("您还未申请比赛", MessageBox.DialogType.OK, null, null); break;
                case 1003: GameManager.sGameFunctionMgr.Show("今日比赛次数已完成", MessageBox.DialogType.OK, null, null); break;
                case 1004: GameManager.sGameFunctionMgr.Show("人数不足，比赛已取消", MessageBox.DialogType.OK, null, null); break;
                default: break;
            }
        }
        else if (uResult >= 8 && uResult <= 11)
            GameManager.sGameFunctionMgr.Show(GameManager.ErrorData.GetTableError(uResult), MessageBox.DialogType.OK, null, null);
        else
        {
            GameManager.sGameFunctionMgr.Show(GameManager.ErrorData.GetTableError(uResult), MessageBox.DialogType.OK, ReturnMainScene, null);
        }
    }
	//switch to store panel
	public void EnterStorePanel()
	{
        // The OK callback of the low-money dialogs; it closes the room view before opening the
        // shop.
        if (mUI != null)
        {
            mUI.ReturnToMain();
        }
        if (mManageUI != null)
        {
            mManageUI.OnShopPanel();
        }

    }
    public void ReturnToBigRoom()
    {
        if (mUI != null)
        {
            mUI.ReturnToMain();
        }
    }
    //进入快速开始匹配的牌桌
    public void ReqQuickEnterTable()
    {
        MessageBox messageBox = GameManager.sGameFunctionMgr;
        // Picks a table in the quick-start room by money, keeps it for OnEnterRoomResult and
        // requests entry to that room. The table request goes out only after the room reply.
        mQuickEnterTableID = FindSuitableID(mQuickRoomID);

        if (mQuickEnterTableID >= 0)
        {
            // Set directly rather than through ReqEnterRoom, so no leave handling runs and the
            // request is sent even when already in that room.
            mCurrentRoomID = QuickStartRoomID;

            if (messageBox != null)
			{	
				messageBox.ShowProcess("正在进入房间......");
			}
            MSG_CLIENT2CENTER_REQ_ENTER_ROOM Request = new MSG_CLIENT2CENTER_REQ_ENTER_ROOM();
            Request.mId = Convert.ToUInt32(FunctionCenterEvent.CLIENT2CENTER_REQ_ENTER_ROOM);
            Request.mAccId = Net.msInstance.GetAccID();
            Request.mRoomID = mCurrentRoomID;
            
            int len = 0;
            byte[] msg = Request.StructToBytes(out len);
            Net.msInstance.SendMessage(msg, len);

            return;
        }
        // else notify to switch store panel 
        if (messageBox != null)
        {
            messageBox.Show("您的金币不足，没有找到合适的房间,请冲值", MessageBox.DialogType.OKCANCEL, EnterStorePanel, null);
        }	

    }
    //find the right table by money , according to size of money
    private int FindSuitableID(UInt32 roomID)
    {
        // Among small rooms whose mMinCore–mMaxCore range holds the player's money, picks the one
        // where money / mBaseCore is closest to 50, and ties keep the earlier entry. With 60000
        // money and bases 1000 and 2000, the ratios are 60 and 30, distances 10 and 20, so base
        // 1000 wins. Returns -1 for an unknown room or no fit. A zero mBaseCore throws
        // DivideByZeroException.
        List<SmallRoomInfo> roomInfo = null;
        mRoomInfos.TryGetValue(roomID, out roomInfo);

        int id = -1;
        if (roomInfo != null)
            {
                UInt32 playerMoney = GameManager.msPlayerData.GetPlayerInfo().dwGameMoney;
                UInt32 bestDistance = 0;
                for (int i = 0; i < roomInfo.Count; i++)
                {
                    SmallRoomInfo sInfo = roomInfo[i];
                    if (playerMoney >= sInfo.mMinCore && playerMoney <= sInfo.mMaxCore)
                    {
                        if (id == -1)
                        {
                            id = (int)sInfo.mID;
                            bestDistance = (UInt32)Math.Abs((int)(playerMoney / sInfo.mBaseCore) - 50);
                        }
                        else
                        {
                            UInt32 distance = (UInt32)Math.Abs((int)(playerMoney / sInfo.mBaseCore) - 50);
                            if (distance < bestDistance)
                            {
                                bestDistance = distance;
                                id = (int)sInfo.mID;
                            }
                        }
                    }
                }               
            }
        return id;
    }
    public List<PersonalRoomInfo> GetPersonalRooms()
    {
        return mPlayerPersonalRooms;
    }
    public PersonalRoomInfo FindPersonalTables(string id)
    {
        // Compares decimal strings, so text input can be passed straight in. Returns the first
        // match or null.
        for (int i = 0; i < mPlayerPersonalRooms.Count; i++)
        {
            if (mPlayerPersonalRooms[i].roomID.ToString() == id)
            {
                return mPlayerPersonalRooms[i];     
            }
        }
        return null;
     }

    //创建私人房间操作
    public void ReqCreatePersonalTable(UInt32 uType,UInt32 uBase,string password)
    {
        // Allowed only in room 106. A null password is sent as an empty string.
        if (mCurrentRoomID != 106)
        {
            GameManager.sGameFunctionMgr.Show("还没有进入私人游戏中, 不能创建相应的私人房间", MessageBox.DialogType.OK, null, null);
            return;
        }

            UInt32 playerMoney = GameManager.msPlayerData.GetPlayerInfo().dwGameMoney;
            if (password == null)
            {
                password = string.Empty;
            }
            GameManager.sGameFunctionMgr.ShowProcess("正在创建房间.........");
            MSG_CLIENT2GAME_REQ_CREATE_PERSONALTABLE vPersonalTable = new MSG_CLIENT2GAME_REQ_CREATE_PERSONALTABLE();
            vPersonalTable.mId = Convert.ToUInt32(FunctionCenterEvent.CLIENT2GAME_REQ_CREATE_PERSONALTABLE);
            vPersonalTable.mAccId = Net.msInstance.GetAccID();
            vPersonalTable.mBase = uBase;
            vPersonalTable.mType = uType;
            vPersonalTable.mPassword = password;
            byte[] _msg = vPersonalTable.ToBytes();
            Net.msInstance.SendMessage(_msg, _msg.Length);
        
    }
    //私人房间进入
    public void ReqEnterPersonalTable(UInt32 roomid, string password)
    {
       
        if (mCurrentRoomID != 106)
        {
            GameManager.sGameFunctionMgr.Show("还没有进入私人游戏中, 不能进入相应的私人房间", MessageBox.DialogType.OK, null, null);
            return;
        }
        // The room must be in the cached list from SetPersonalRooms; an unlisted ID shows a
        // refresh hint instead of asking the server.
        PersonalRoomInfo personalInfo = FindPersonalTables(roomid.ToString());
        if (personalInfo != null)
        {
            // A protected room with an empty password is refused locally; a null password does not
            // equal string.Empty and is sent as is.
            if (personalInfo.isHavePasword != 0 && password == string.Empty)
            {
                GameManager.sGameFunctionMgr.Show("房间有密码，请输入房间密码", MessageBox.DialogType.OK, null, null);
                return;
            }

            MSG_CLIENT2GAME_REQ_ENTER_PERSONALTABLE vPersonalTable = new MSG_CLIENT2GAME_REQ_ENTER_PERSONALTABLE();
            vPersonalTable.mId = Convert.ToUInt32(FunctionCenterEvent.CLIENT2GAME_REQ_ENTER_PERSONALTABLE);
            vPersonalTable.mAccId = Net.msInstance.GetAccID();
            vPersonalTable.mRoomID = roomid;
            vPersonalTable.mPassword = password;
            byte[] _msg = vPersonalTable.ToBytes();
            Net.msInstance.SendMessage(_msg, _msg.Length);
        }
        else
        {
            GameManager.sGameFunctionMgr.Show("没有此房间或房间已经满员,请刷新房间列表", MessageBox.DialogType.OK, null, null);
            return;
        }
    }

    //request return to mainscene from table
    public void ReqLeaveTable()
    {
        // can't leave when start playing

        if (GameManager.MainPlayer.IsInGame)
        {
            if (GameManager.sGameFunctionMgr != null)
                GameManager.sGameFunctionMgr.Show("正在游戏中，不能够返回首页", MessageBox.DialogType.OK, null, null);
        }
        // leave if in network return to main scene
        else 
        {
            // Also the OK callback of the MatchResult and QuikeMatchResult dialogs.
            if (GameManager.sGameFunctionMgr != null)
            {	
                GameManager.sGameFunctionMgr.ShowProcess("返回首页......");
			}
			
            MSG_CLIENT2GAME_REQ_LEAVE_TABLE leaveRequest = new MSG_CLIENT2GAME_REQ_LEAVE_TABLE();
            leaveRequest.mId = Convert.ToUInt32(FunctionCenterEvent.CLIENT2GAME_REQ_LEAVE_TABLE);
            leaveRequest.mAccId = Net.msInstance.GetAccID();
            int iSize = 0;
            byte[] _msg = leaveRequest.StructToBytes(out iSize);
            Net.msInstance.SendMessage(_msg, iSize);
        }        
    }
    //handle request's response 从牌桌返回
    public void OnLeaveTable(UInt32 reason)
    {
        MessageBox messageBox = GameManager.sGameFunctionMgr;
        messageBox.HideProcess();
        // Reason 0 returns at once, and 1 and 2 show a prompt whose OK returns. Any other reason
        // only hides the progress box.
        if (reason == 0)
        {
            ReturnMainScene();
        }
        else if (reason == 1)
        {
            if (messageBox != null)
                messageBox.Show("您的金币不足，请冲值或前往低倍率房间", MessageBox.DialogType.OKCANCEL, ReturnMainScene, null);
        }
        else if (reason == 2)
        {
            if (messageBox != null)
                messageBox.Show("您的金币充足，请前往高倍率房间继续游戏", MessageBox.DialogType.OKCANCEL, ReturnMainScene, null);
        }
    }
    //从房间返回
    public void OnLeaveRoom(UInt32 result)
    {
        MessageBox messageBox = GameManager.sGameFunctionMgr;
        // On success outside MainScene, the progress box stays up during the scene load; inside
        // MainScene it is simply hidden.
        if (result == 0)
        {
            if (Application.loadedLevelName != "MainScene")
            {
                Application.LoadLevelAsync("MainScene");
            }
            else
            {
                if (messageBox != null)
                    messageBox.HideProcess();
            }
        }
        else
        {
            if (messageBox != null)
            {
                messageBox.HideProcess();
                messageBox.Show(GameManager.ErrorData.GetEnterLeaveRoomError(result), MessageBox.DialogType.OK, null, null);
            }
        }
    }
    //request switch table
    public void ReqSwitchTable()
    {
        MessageBox messageBox = GameManager.sGameFunctionMgr;
        string ErrorInfo = string.Empty;
        // Refused while playing or in room 106. The request is built inside the messageBox check,
        // so nothing is sent when no MessageBox exists.
        if (GameManager.MainPlayer.IsInGame)
        {
            ErrorInfo = "正在游戏中，不能切换房间";
        }
        else if (mCurrentRoomID == 106)
        {
            ErrorInfo = "私人场中不能切换牌桌";
        }
        else
        {
            if (messageBox != null)
            {
                messageBox.ShowProcess("正在切换牌桌......");
                MSG_CLIENT2GAME_REQ_SWITCH_TABLE request = new MSG_CLIENT2GAME_REQ_SWITCH_TABLE();
                request.mId = Convert.ToUInt32(FunctionCenterEvent.CLIENT2GAME_REQ_SWITCH_TABLE);
                request.mAccId = Net.msInstance.GetAccID();
                int iSize = 0;
                byte[] _msg = request.StructToBytes(out iSize);
                Net.msInstance.SendMessage(_msg, iSize);
            }
        }
        if (ErrorInfo != string.Empty)
        {
            if (messageBox != null)
                messageBox.Show(ErrorInfo, MessageBox.DialogType.OK, null, null);
        }    
    }
    private void ReturnMainScene()
    {
        // Outside MainScene this loads the scene. Inside it, it leaves for 100, unless the player
        // is in room 106, which stays current.
        if (Application.loadedLevelName != "MainScene")
        {
            GameManager.sGameFunctionMgr.ShowProcess("返回主界面.......");
            Application.LoadLevelAsync("MainScene");
        }
        else
        {
            if (mCurrentRoomID == 106)
                return;
            ReqEnterRoom(100);
        }            
    }
    //server send money
    public void OnServerSendMoney(UInt32 nTimes,UInt32 sendMoney)
    {
        // The notice is shown at once if the room UI exists; otherwise SetUI shows it later.
        mSendMoneyTimes = nTimes;
        mSendMoneyNum = sendMoney;
        TipSendMoney();
    }
    private void TipSendMoney()
    {
        if (mUI != null && mSendMoneyTimes != 0)
        {
            GameManager.sGameFunctionMgr.Show("您的金币数量过少，已面临破产，系统第" + mSendMoneyTimes.ToString() + "次提供您" + mSendMoneyNum.ToString() + "金币的救济，每日最多4次，请充值以保持游戏的流畅", MessageBox.DialogType.OK, null, null);
            // Zeroed after showing, so SetUI does not repeat the same notice.
            mSendMoneyTimes = 0;
            mSendMoneyNum = 0;
        }
    }
    public void MatchResult(UInt32 matchnum,UInt32 max,UInt32 soccor)
    {
        // OK runs ReqLeaveTable, which refuses while MainPlayer.IsInGame.
        GameManager.sGameFunctionMgr.Show("比赛已结束，您完成" + matchnum.ToString() + "/" + max.ToString() + "局。您获得积分为" + soccor.ToString() + "。", MessageBox.DialogType.OK, ReqLeaveTable, null);
    }
    public void QuikeMatchResult(string result)
    {
        GameManager.sGameFunctionMgr.Show("比赛已结束" + result, MessageBox.DialogType.OK, ReqLeaveTable, null);
    }
}
