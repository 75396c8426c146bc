/*
 * Holds the signed-in player's account record and pushes its changes to the info panels, the main
 * table avatar and the server. SetPlayerInfo must run before any method that reads mPlayerInfo.
 * After that, ChangeName, ChangeSex and ChangeHead edit the record locally, refresh the panels and
 * the avatar, and then send a message to the center. SetPlayerData applies single-field updates
 * the same way. A per-day battle log with a running money total is kept in memory, dropped when
 * the day of year changes, and saved and loaded in a fixed field order. The remaining methods turn
 * result codes for invite cards, phone binding and password changes into message boxes.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using NetWork;

/// <summary>
/// Plain record of account values. SetPlayerData keeps the lifetime win, loss and no-loss counters
/// in step with the matching day counters.
/// </summary>
public class PlayerInfoData
{
    public uint dwAccID;            //ID
    public string strNicName;       //nick name
    public uint dwSex;
    public uint dwGameMoney;        //game money
    public uint dwGoldMoney;        //gold
    public uint dwWinNum;           //win number
    public uint dwLostNum;          //lost number
    public uint dwNoLostNum;        //no lost number
    public uint dwTitle;            //title
    public uint dwTitleName;        //title name
    public uint dwVipLevel;         
    public uint dwVipExp;
    public uint dwLevel;
    public uint dwExp;
	public uint dwHeadIndex;
	
    public uint dwDayWinNum;        //day win number
    public uint dwDayLostNum;       //day lost number
    public uint dwDayNoLostNum;     //day no lost number
    public uint dwDayGameTime;      //day game time

    public uint dwNumTrumpet;       //Trumpet number
    public uint dwNumDoublecard;    //Double card number
    public uint dwIsAuthenticate;
    public uint dwTopUpMoney;
    public uint dwCardUseNum;
    public uint dwIsBound;
}

public class PlayerData
{
    private PlayerInfoData mPlayerInfo;
    private SimplePlayerInfoUI mSimpleUI;
    private PlayerInfoUI mInfoUI;
    private PhoneBound mPhoneBound;
    private PhoneUnbound mPhoneUnBound;
    private CodeManage mCodeManage;
    private UIManage mMainUI;
    /// <summary>
    /// Day of year (1-366) that the battle log belongs to. It is 0 after ClearConfigData, which
    /// never equals a real day.
    /// </summary>
    uint mCurDay = 0;

    /// <summary>
    /// Download URLs set by GetURL and opened by the OpenUrl methods.
    /// </summary>
    string apk;
    string iphone;
    string pc;


    /// <summary>
    /// Today's battle records. mWinMoney is the sum of their money and is kept in step on every
    /// add, load and clear.
    /// </summary>
    List<DayBattleInfo> mListDayBattle = new List<DayBattleInfo>();

    int mWinMoney = 0;
    public uint phoneShow = 0;

    /// <summary>
    /// Sub-second remainder carried between AddGameTime calls.
    /// </summary>
    float fDeltaGameTime = 0.0f;
	
	public static string[] sTitleString = {"生", "士", "卿", "相", "候", "王", "霸", "皇", "神", "仙"};

    /// <summary>
    /// IsNewVersion compares against this with plain string inequality.
    /// </summary>
    public static string mversion = "14";
    /// <summary>
    /// Stores the record and copies it onto the main avatar. It then refreshes the info panel and
    /// asks the reward data to check the time, win and total reward types. show is kept in
    /// phoneShow.
    /// </summary>
    public void SetPlayerInfo( PlayerInfoData playerInfo ,uint show)
    {
        phoneShow = show;
        mPlayerInfo = playerInfo;
        ResetMainPlayerData();
		if( mInfoUI != null )
		{			
			mInfoUI.UpdateUI();
		}
        GameManager.RewardData.CheckReawrd(GameRewardData.RewardType.RT_TIME);
        GameManager.RewardData.CheckReawrd(GameRewardData.RewardType.RT_WIN);
        GameManager.RewardData.CheckReawrd(GameRewardData.RewardType.RT_TOTAL);
    }

    /// <summary>
    /// Attaching refreshes the panel at once; null detaches it. SetInfoUI below works the same way.
    /// </summary>
    public void SetSimpleUI( SimplePlayerInfoUI ui )
    {
        mSimpleUI = ui;
        if ( mSimpleUI != null )
        {
            mSimpleUI.UpdateUI();
        }
    }

    public void SetInfoUI(  PlayerInfoUI ui  )
    {
        mInfoUI = ui;
        if( mInfoUI != null )
        {           
            mInfoUI.UpdateUI();
        }
    }
    public void SetBoundUI(PhoneBound ui)
    {
        mPhoneBound = ui;
    }
    public void SetUnBoundUI(PhoneUnbound ui)
    {
        mPhoneUnBound = ui;
    }
    public void SetCodeManageUI(CodeManage ui)
    {
        mCodeManage = ui;
    }
    public void SetMainUI(UIManage ui)
    {
        mMainUI = ui;
    }
    public PlayerInfoData GetPlayerInfo()
    {
        return mPlayerInfo;
    }

    /// <summary>
    /// Returns the whole-number win percentage over wins, losses and no-loss games. Convert.ToInt32
    /// rounds half to even: 3 wins of 8 gives 37.5 -&gt; 38, and 1 win of 8 gives 12.5 -&gt; 12.
    /// With no games played it returns 0 instead of dividing by zero.
    /// </summary>
    public int GetPlayerWinRatio()
    {
        float fTotalNum = mPlayerInfo.dwWinNum + mPlayerInfo.dwLostNum + mPlayerInfo.dwNoLostNum;
        float fWinNum = mPlayerInfo.dwWinNum;
        if (fTotalNum > 0)
        {
            float fWinRatio = fWinNum * (float)100.0 /  fTotalNum  ;
            return System.Convert.ToInt32(fWinRatio);
        }
        return 0;
    }
    private void OpenUrlApk()
    {
        Application.OpenURL(apk);
        Application.Quit();
    }
    private void OpenUrlPc()
    {
        Application.OpenURL(pc);
        Application.Quit();
    }
    private void OpenUrlIphone()
    {
        Application.OpenURL(iphone);
        Application.Quit();
    }
    private void OutGame()
    {
        Application.Quit();
    }
    public void GetURL(string Iphone, string pc, string apk)
    {
        this.iphone = Iphone;
        this.pc = pc;
        this.apk = apk;
    }
    /// <summary>
    /// Any version string other than mversion, whether older or newer, counts as outdated. OK opens
    /// the pc URL and quits. When mustup is "must", Cancel quits too; otherwise Cancel has no
    /// callback.
    /// </summary>
    public void IsNewVersion(string version, string mustup)
    {
        if (version != mversion)
        {
            MessageBox box = GameManager.sGameFunctionMgr;
            if (mustup == "must")
            {
                box.Show("您的版本不是最新，请点击确定下载最新版本", MessageBox.DialogType.OKCANCEL, OpenUrlPc, OutGame);
            }
            else
            {
                box.Show("您的版本不是最新，请点击确定下载最新版本", MessageBox.DialogType.OKCANCEL, OpenUrlPc, null);
            }
        }
    }
    /// <summary>
    /// Counts whole seconds of play into dwDayGameTime, at most one second per call, with the rest
    /// carried: 0.6 then 0.6 gives 1.2, which counts one second and keeps 0.2. Exactly 1.0 does not
    /// count yet, because the test is strictly greater.
    /// </summary>
    public void AddGameTime( float fDeltaTime )
    {
        fDeltaGameTime += fDeltaTime;
        if ( fDeltaGameTime > 1.0f )
        {
            fDeltaGameTime -= 1.0f;
            mPlayerInfo.dwDayGameTime++;
            GameManager.RewardData.CheckReawrd(GameRewardData.RewardType.RT_TIME);
        }
    }

    public uint GetDayWinNum()
    {
        return mPlayerInfo.dwDayWinNum;
    }

    /// <summary>
    /// Day total over wins, losses and no-loss games.
    /// </summary>
    public uint GetDayTotalNum()
    {
        return mPlayerInfo.dwDayWinNum + mPlayerInfo.dwDayLostNum + mPlayerInfo.dwDayNoLostNum;
    }

    public uint GetDayGameTime()
    {
        return mPlayerInfo.dwDayGameTime;
    }

    /// <summary>
    /// A call with the current value returns early and sends nothing. Otherwise the record, both
    /// panels and the main avatar change before the message goes out, without waiting for a reply.
    /// </summary>
    public void ChangeSex(int sex)
    {
        if (mPlayerInfo.dwSex == sex)
        {
            return;
        }

        mPlayerInfo.dwSex = (uint)sex;
        if( mInfoUI != null )
        {
            mInfoUI.UpdateUI();
        }

        if (mSimpleUI != null)
        {
            mSimpleUI.UpdateUI();
        }

        ResetMainPlayerData();

        MSG_CLIENT2CENTER_MODIFY_SEX centerMsg;
        centerMsg.mId = (uint)MSGCLIENT2CENTER.CMID_MODIFY_SEX;
        centerMsg.mAccId = Net.msInstance.GetAccID();
        int nSize = 0;
        // StructToBytes also reports the byte count that is passed to SendMessage.
        byte[] pBuffer = StructConvert.StructToBytes(centerMsg, out nSize);
        Net.msInstance.SendMessage(pBuffer, nSize);
    }

    /// <summary>
    /// Checks run in order: an unchanged name returns silently, then the character-set test runs,
    /// then the weighted length test. A rejected name leaves the record untouched, shows a box and
    /// refreshes the info panel.
    /// </summary>
    public void ChangeName(string name)
    {
        if (mPlayerInfo.strNicName == name)
        {
            return;
        }

        //玩家输入系统：汉字，英文字母，数字
        Regex rex = new Regex(@"[\u4e00-\u9fa5A-Za-z0-9]+");
        // Match returns the first run of allowed characters, so its length equals the name's
        // length only when every character is allowed. "ab!c" matches "ab", 2 against 4, and is
        // rejected. An empty name matches nothing; 0 equals 0, so it falls through to the length
        // check.
        Match match = rex.Match(name);
        if (match.Length != name.Length)
        {
            GameManager.sGameFunctionMgr.Show("昵称不能使用特殊符号", MessageBox.DialogType.OK, null, null);

            if (mInfoUI != null)
            {
                mInfoUI.UpdateUI();
            }

            return;
        }

        // Each CJK character counts twice, e.g. 3 ideographs -> 6, and with 10 as the limit that allows 5.
        rex = new Regex(@"[\u4e00-\u9fa5]");
        int nLength = rex.Matches(name).Count + name.Length;
        // Both bounds are inclusive: one letter weighs 1 and is rejected, one ideograph weighs 2
        // and passes, and eleven letters weigh 11 and fail.
        if (nLength < 2 || nLength > 10)
        {
            GameManager.sGameFunctionMgr.Show("昵称长度在2-10位", MessageBox.DialogType.OK, null, null);

            if (mInfoUI != null)
            {
                mInfoUI.UpdateUI();
            }

            return;
        }

        mPlayerInfo.strNicName = name;
        if (mSimpleUI != null)
        {
            mSimpleUI.UpdateUI();
        }

        ResetMainPlayerData();

        MSG_CLIENT2CENTER_MODIFY_NAME centerMsg;
        centerMsg.mId = (uint)MSGCLIENT2CENTER.CMID_MODIFY_NAME;
        centerMsg.mAccId = Net.msInstance.GetAccID();
        centerMsg.mNewName = name;
        // This message goes through ToBytes instead of StructToBytes, and the returned array's
        // length is what gets sent.
        byte[] pBuffer = centerMsg.ToBytes();
        Net.msInstance.SendMessage(pBuffer, pBuffer.Length);
    }
    public void CommitInviteCode(string name, string code)
    {
        MSG_CLIENT2CENTER_COMMIT_INVITECODE centerMsg;
        centerMsg.mId = (uint)MSGCLIENT2CENTER.CMID_COMMIT_INVITECODE;
        centerMsg.mAccId = Net.msInstance.GetAccID();
        centerMsg.mCode =name;
        centerMsg.mPassword = code;

        byte[] pBuffer = centerMsg.ToBytes();
        Net.msInstance.SendMessage(pBuffer, pBuffer.Length);
    }
    /// <summary>
    /// Maps each known result code to its message box. An unknown code shows nothing.
    /// </summary>
    public void CommitResult(uint result)
    {
        switch(result)
        {
            case COMMIT_INVITECODE_RESULT.CIR_SUC:
                GameManager.sGameFunctionMgr.Show("邀请卡提交成功，奖励已发放", MessageBox.DialogType.OK, null, null);
                break;
            case COMMIT_INVITECODE_RESULT.CIR_CODENOTEXIST:
                GameManager.sGameFunctionMgr.Show("邀请卡卡号或密码不正确", MessageBox.DialogType.OK, null, null);
                break;
            case COMMIT_INVITECODE_RESULT.CIR_CODEALREADYUSED:
                GameManager.sGameFunctionMgr.Show("邀请卡已经被使用", MessageBox.DialogType.OK, null, null);
                break;
            case COMMIT_INVITECODE_RESULT.CIR_ERROR:
                GameManager.sGameFunctionMgr.Show("邀请卡提交失败，请稍候重试", MessageBox.DialogType.OK, null, null);
                break;
            case COMMIT_INVITECODE_RESULT.CIR_OUTOFNUMBER:
                GameManager.sGameFunctionMgr.Show("每人只能使用一次邀请卡", MessageBox.DialogType.OK, null, null);
                break;
            default:
                break;                
        }

    }
    /// <summary>
    /// Only CIR_SUC counts as success; every other value, unknown ones included, shows the failure
    /// text. Unlike CommitResult, this checks the message box for null first.
    /// </summary>
    public void IsCommitSuccessful(int succ)
    {
        MessageBox messagebox=GameManager.sGameFunctionMgr;
        if(succ==COMMIT_INVITECODE_RESULT.CIR_SUC)
        {
            if (messagebox != null)
            {
                messagebox.Show("成功，奖励已发放！", MessageBox.DialogType.OK, null, null);
            }
        }
        else
        {
            if(messagebox!=null)
            {
                messagebox.Show("你要邀请卡不能使用！", MessageBox.DialogType.OK, null, null);
            }
        }
    }

    /// <summary>
    /// Hides the progress indicator first, then shows the text for the code. The two success codes
    /// also hide their panel and refresh the main UI, so SetBoundUI or SetUnBoundUI and SetMainUI
    /// must have been called before those codes arrive. Unknown codes only hide the progress
    /// indicator.
    /// </summary>
    public void PhoneBound(string phonenum, uint boundid, uint boundstr)
    {
        if(GameManager.sGameFunctionMgr!=null)
        {
            GameManager.sGameFunctionMgr.HideProcess();
        }
        switch (boundid)
        {
            case PhoneBoundResult.PBR_ACODECALLFAILED:
                GameManager.sGameFunctionMgr.Show("请求验证码失败，请认真核对您的手机号", MessageBox.DialogType.OK, null, null);
                break;
            case PhoneBoundResult.PBR_PHONEREBOUND:
                GameManager.sGameFunctionMgr.Show("该手机已经绑定，不能重复绑定", MessageBox.DialogType.OK, null, null);
                break;
            case PhoneBoundResult.PBR_BOUNDPHONESUCC:
                GameManager.sGameFunctionMgr.Show("绑定手机成功", MessageBox.DialogType.OK, null, null);
                mPhoneBound.Hide();
                mMainUI.UpdateUI();
                break;
            case PhoneBoundResult.PBR_BOUNDPHONEFAILED:
                GameManager.sGameFunctionMgr.Show("绑定手机失败", MessageBox.DialogType.OK, null, null);
                break;
            case PhoneBoundResult.PBR_UNLACODECALLFAILED:
                GameManager.sGameFunctionMgr.Show("请求验证码失败，请认真核对您的手机号", MessageBox.DialogType.OK, null, null);
                break;
            case PhoneBoundResult.PBR_UNLAPHONENOTMATCH:
                GameManager.sGameFunctionMgr.Show("手机号不匹配，不能解除绑定", MessageBox.DialogType.OK, null, null);
                break;
            case PhoneBoundResult.PBR_UNLABOUNDPHONESUCC:
                GameManager.sGameFunctionMgr.Show("解除绑定手机成功", MessageBox.DialogType.OK, null, null);
                mPhoneUnBound.Hide();
                mMainUI.UpdateUI();
                break;
            case PhoneBoundResult.PBR_UNLABOUNDPHONEFAILED:
                GameManager.sGameFunctionMgr.Show("解除绑定手机失败", MessageBox.DialogType.OK, null, null);
                break;
            case PhoneBoundResult.PBR_UPDACODECALLFAILED:
                GameManager.sGameFunctionMgr.Show("请求验证码失败，请认真核对您的手机号", MessageBox.DialogType.OK, null, null);
                break;
            case PhoneBoundResult.PBR_UPDAPHONENOTMATCH:
                GameManager.sGameFunctionMgr.Show("手机号不匹配，不能修改密码", MessageBox.DialogType.OK, null, null);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// isSu 0 is the success path: the box shows the new account and password, its OK runs ReLogin,
    /// and the code panel hides right away, which needs SetCodeManageUI to have been called. Any
    /// other value shows the mismatch text.
    /// </summary>
    public void UpdatePassword(uint isSu, string acount, string password)
    {
        if (isSu == 0)
        {
            GameManager.sGameFunctionMgr.HideProcess();
            GameManager.sGameFunctionMgr.Show("修改成功，您的账号是：" + acount + "，密码是：" + password + "。请重新登陆", MessageBox.DialogType.OK, ReLogin, null);
            mCodeManage.OnHide();

        }
        else
        {
            GameManager.sGameFunctionMgr.HideProcess();
            GameManager.sGameFunctionMgr.Show("验证码与手机不匹配", MessageBox.DialogType.OK, null, null);
        }
    }
    /// <summary>
    /// Logs out only when the current scene is not LoginScene, so confirming from there does
    /// nothing.
    /// </summary>
    private void ReLogin()
    {
        if (Application.loadedLevelName != "LoginScene")
        {
            Net.msInstance.LogOut();
        }
    }

    /// <summary>
    /// Same flow as ChangeSex: return when unchanged, update the record, panels and avatar, then
    /// send the new index.
    /// </summary>
    public void ChangeHead(int id)
    {
        if (mPlayerInfo.dwHeadIndex == id)
        {
            return;
        }

        mPlayerInfo.dwHeadIndex = (uint)id;
        if (mInfoUI != null)
        {
            mInfoUI.UpdateUI();
        }

        if (mSimpleUI != null)
        {
            mSimpleUI.UpdateUI();
        }

        ResetMainPlayerData();

        MSG_CLIENT2CENTER_MODIFY_HEAD centerMsg;
        centerMsg.mId = (uint)MSGCLIENT2CENTER.CMID_MODIFY_HEAD;
        centerMsg.mAccId = Net.msInstance.GetAccID();
        centerMsg.mNewHeadIndex = (uint)id;
        int nSize = 0;
        byte[] pBuffer = StructConvert.StructToBytes(centerMsg, out nSize);
        Net.msInstance.SendMessage(pBuffer, nSize);
    }

    /// <summary>
    /// Starts a fresh log when the day of year differs from mCurDay, which also covers the 0 left
    /// by ClearConfigData. It then appends the record and adds its money to mWinMoney.
    /// </summary>
    public void AddBattleInfo(int money, int Gold, uint nBaseMoney, HuType hType)
    {
        DateTime curTime = DateTime.Now;
        if (mCurDay != curTime.DayOfYear)
        {
            mCurDay = (uint)curTime.DayOfYear;
            mListDayBattle.Clear();
            mWinMoney = 0;
        }
        DayBattleInfo info = new DayBattleInfo();
        // Minutes since midnight, e.g. 14:05 -> 845.
        info.time = (uint)(curTime.Hour * 60 + curTime.Minute);
        info.money = money;
        info.hType = (uint)hType;
        info.baseMoney = nBaseMoney;
        info.Gold = Gold;

        // Room ids from 101 map to 0-based types, e.g. 103 -> 2. Ids above 106 give more than 5
        // and fall back to 0. Ids below 101 wrap around in unsigned arithmetic to a large value
        // and also become 0.
        uint roomType = GameManager.msRoomData.GetCurrentRoomId() - 101;

        if (roomType > 5)
        {
            roomType = 0;
        }

        info.roomType = roomType;
        mWinMoney += money;
        mListDayBattle.Add(info);
        if (mInfoUI != null)
        {
            mInfoUI.UpdateUI();
        }
    }

    public List<DayBattleInfo> GetDayBattleList()
    {
        return mListDayBattle;
    }

    /// <summary>
    /// Reads in exactly the order WriteConfigData writes: day, count, then six fields per record. A
    /// change to either method must be mirrored in the other. mWinMoney is not stored, so it is
    /// rebuilt from the records. A log from a different day of year is still read through and then
    /// discarded.
    /// </summary>
    public void ReadConfigData(StreamFile file)
    {
        ClearConfigData();
        file.Read(out mCurDay);
        int count = 0;
        file.Read(out count);
        for (int i = 0; i < count; ++i)
        {
            DayBattleInfo info = new DayBattleInfo();
            file.Read(out info.time);
            file.Read(out info.roomType);
            file.Read(out info.hType);
            file.Read(out info.baseMoney);
            file.Read(out info.money);
            file.Read(out info.Gold);
            mListDayBattle.Add(info);
            mWinMoney += info.money;
        }

        DateTime curTime = DateTime.Now;
        if (mCurDay != curTime.DayOfYear)
        {
            mListDayBattle.Clear();
            mWinMoney = 0;
            mCurDay = (uint)curTime.DayOfYear;
        }
    }

    public void WriteConfigData(StreamFile file)
    {
        file.Write(mCurDay);
        int count = mListDayBattle.Count;
        file.Write(count);
        for (int i = 0; i < count; ++i)
        {
            DayBattleInfo info = mListDayBattle[i];
            file.Write(info.time);
            file.Write(info.roomType);
            file.Write(info.hType);
            file.Write(info.baseMoney);
            file.Write(info.money);
            file.Write(info.Gold);
        }
    }

    /// <summary>
    /// Zeroing mCurDay makes the next AddBattleInfo or ReadConfigData treat the log as belonging to
    /// another day.
    /// </summary>
    public void ClearConfigData()
    {
        mWinMoney = 0;
        mCurDay = 0;
        mListDayBattle.Clear();
    }

    public int GetDayWinMoney()
    {
        return mWinMoney;
    }


    /// <summary>
    /// Copies the record onto the main avatar through its property setters. Does nothing when
    /// GameManager.MainPlayer is null.
    /// </summary>
    private void ResetMainPlayerData()
    {
        AvatarPlayer mainPlayer = GameManager.MainPlayer;
        if (mainPlayer != null)
        {
            mainPlayer.PlayerID = mPlayerInfo.dwAccID;
            mainPlayer.GameMoney = mPlayerInfo.dwGameMoney;
            mainPlayer.Title = mPlayerInfo.dwTitle;
            mainPlayer.HeadIndex = mPlayerInfo.dwHeadIndex;
            mainPlayer.VipLevel = mPlayerInfo.dwVipLevel;
            mainPlayer.PlayerName = mPlayerInfo.strNicName;
            mainPlayer.Sex = mPlayerInfo.dwSex;
        }
    }

    /// <summary>
    /// Writes the one field chosen by type, then refreshes both panels and the main avatar. Unknown
    /// types return before any refresh.
    /// </summary>
    public void SetPlayerData(PlayerDataEnum type, uint nValue)
    {
        switch (type)
        {
            case PlayerDataEnum.PD_SEX:
                mPlayerInfo.dwSex = nValue;
                break;
            case PlayerDataEnum.PD_HEADINDEX:
                mPlayerInfo.dwHeadIndex = nValue;
                break;
            case PlayerDataEnum.PD_MONEY:
                mPlayerInfo.dwGameMoney = nValue;
                break;
            case PlayerDataEnum.PD_TOPUP:
                // nValue is a running top-up total, and only its change is added to game money: a
                // top-up of 300 -> 500 adds 200. The int casts let a lower new total subtract.
                int nAdvValue = (int)nValue - (int)mPlayerInfo.dwTopUpMoney;
                mPlayerInfo.dwTopUpMoney = nValue;
                mPlayerInfo.dwGameMoney = (uint)((int)mPlayerInfo.dwGameMoney + nAdvValue);
                break;
            case PlayerDataEnum.PD_GOLD:
                mPlayerInfo.dwGoldMoney = nValue;
                break;
            case PlayerDataEnum.PD_TITLE:
                mPlayerInfo.dwTitle = nValue;
                break;
            case PlayerDataEnum.PD_TRUMPET:
                mPlayerInfo.dwNumTrumpet = nValue;
                break;
            case PlayerDataEnum.PD_DOUBLECARD:
                mPlayerInfo.dwNumDoublecard = nValue;
                break;
            case PlayerDataEnum.PD_AUTHENTICATE:
                mPlayerInfo.dwIsAuthenticate = nValue;
                break;
            case PlayerDataEnum.PD_LEVEL:
                mPlayerInfo.dwLevel = nValue;
                break;
            case PlayerDataEnum.PD_EXP:
                mPlayerInfo.dwExp = nValue;
                break;
            case PlayerDataEnum.PD_VIPLEVEL:
                mPlayerInfo.dwVipLevel = nValue;
                break;
            case PlayerDataEnum.PD_VIPEXP:
                mPlayerInfo.dwVipExp = nValue;
                break;
            case PlayerDataEnum.PD_DAY_WIN_NUM:
                // The change in the day counter is also applied to the lifetime counter: day wins
                // 2 -> 5 moves dwWinNum from 40 to 43. Wins trigger the win and total reward
                // checks; losses and no-loss games trigger only the total check.
                int nAdvWin = (int)nValue - (int)mPlayerInfo.dwDayWinNum;
                mPlayerInfo.dwDayWinNum = nValue;
                mPlayerInfo.dwWinNum = (uint)((int)mPlayerInfo.dwWinNum + nAdvWin);

                GameManager.RewardData.CheckReawrd(GameRewardData.RewardType.RT_WIN);
                GameManager.RewardData.CheckReawrd(GameRewardData.RewardType.RT_TOTAL);
                break;
            case PlayerDataEnum.PD_DAY_LOSS_NUM:
                int nAdvLost = (int)nValue - (int)mPlayerInfo.dwDayLostNum;
                mPlayerInfo.dwDayLostNum = nValue;
                mPlayerInfo.dwLostNum = (uint)((int)mPlayerInfo.dwLostNum + nAdvLost);

                GameManager.RewardData.CheckReawrd(GameRewardData.RewardType.RT_TOTAL);
                break;
            case PlayerDataEnum.PD_DAY_NOLOSS_NUM:
                int nAdvNoLost = (int)nValue - (int)mPlayerInfo.dwDayNoLostNum;
                mPlayerInfo.dwDayNoLostNum = nValue;
                mPlayerInfo.dwNoLostNum = (uint)((int)mPlayerInfo.dwNoLostNum + nAdvNoLost);

                GameManager.RewardData.CheckReawrd(GameRewardData.RewardType.RT_TOTAL);
                break;
            case PlayerDataEnum.PD_DAY_GAME_TIME:
                mPlayerInfo.dwDayGameTime = nValue;
                GameManager.RewardData.CheckReawrd(GameRewardData.RewardType.RT_TIME);
                break;
            case PlayerDataEnum.PD_CARD_USE_NUM:
                mPlayerInfo.dwCardUseNum = nValue;
                break;
            case PlayerDataEnum.PD_BOUND:
                mPlayerInfo.dwIsBound = nValue;
                break;
            default:
                return;
        }

        if( mInfoUI != null )
        {
            mInfoUI.UpdateUI();
        }

        if (mSimpleUI != null)
        {
            mSimpleUI.UpdateUI();
        }

        ResetMainPlayerData();
    }
}
