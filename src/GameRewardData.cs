/*
 * Tracks progress for four reward entries, one per RewardType slot, and keeps up to three optional
 * views in step with them. SetDestData or UpdateRewardState set each entry's target, payout and
 * state, while CheckReawrd reads the day's counters from the player data and promotes entries that
 * have reached their target. ReqReward sends a claim message, but only for an entry that is
 * claimable. Every method that changes an entry refreshes whichever of the reward view, main view
 * and table view is attached, so views may be attached in any order or not at all.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetWork;
using Function;

public class GameRewardData
{
    /// <summary>
    /// Values double as indices into mRewardInfos, and NUM_TYPE is the count rather than a real
    /// reward. RT_DAY must stay last because IsShowIcon skips the final slot.
    /// </summary>
    public enum RewardType : int
    {
        RT_TIME = 0,
        RT_WIN = 1,
        RT_TOTAL = 2,
        RT_DAY = 3,
        NUM_TYPE = 4,
    }

    public enum RewardState : int
    {
        RS_PROCESS = 0,
        /// <summary>
        /// Alias of RS_PROCESS, so the two values cannot be told apart at run time.
        /// </summary>
        RS_SYSTEM = RS_PROCESS,
        RS_MAYGET = 1,
        RS_HAVEGET = 2,
    }

    public class RewardInfo
    {
        public uint mCurrentNum;
        public uint mDestNum;
        public uint mMoney;
        public RewardState mState;
    }

    private List<RewardInfo> mRewardInfos;
    private RewardUI mUI;
	private TableMenuMange mTableUi;
    private UIManage mMainUI;

    public GameRewardData()
    {
        // The list is filled once with NUM_TYPE entries, so any RewardType below NUM_TYPE is a
        // valid index; entries start with zero counts and RS_PROCESS.
        mRewardInfos = new List<RewardInfo>();
        for (int i = 0; i < (int)RewardType.NUM_TYPE; i++)
        {
            mRewardInfos.Add(new RewardInfo());
        }
    }

    public void CheckReawrd(RewardType type)
    {
        // The daily entry has no counter in the player data and changes only through server
        // updates.
        if (type == RewardType.RT_DAY)
        {
            return;
        }
        uint currentData = 0;
        switch (type)
        {
            case RewardType.RT_TIME:
                currentData = GameManager.msPlayerData.GetDayGameTime();
                break;
            case RewardType.RT_WIN:
                currentData = GameManager.msPlayerData.GetDayWinNum();
                break;
            case RewardType.RT_TOTAL:
                currentData = GameManager.msPlayerData.GetDayTotalNum();
                break;
        }

        RewardInfo info = mRewardInfos[(int)type];
        info.mCurrentNum = currentData;
        // This only promotes an entry; one already in RS_MAYGET or RS_HAVEGET keeps its state. For
        // example, target 5 and current 6 in RS_PROCESS becomes RS_MAYGET.
        if (info.mState == RewardState.RS_PROCESS && info.mCurrentNum >= info.mDestNum)
        {
            info.mState = RewardState.RS_MAYGET;
        }
        if (mUI != null)
        {
            mUI.UpdateUI(type, info);
        }
        if (mMainUI != null)
        {
            mMainUI.UpdateUI();
        }
		if (null != mTableUi)
		{
			mTableUi.RewardIcon();	
		}		
    }

    public void SetUI(RewardUI ui)
    {
        mUI = ui;
        if (mUI != null)
        {
            mUI.UpdateUI();
        }
    }
	
	public void SetTableUI(TableMenuMange ui)
	{
		mTableUi = ui;
		if (null != mTableUi)
		{
			mTableUi.RewardIcon();	
		}
	}

    public RewardInfo GetRewardInfo(int index)
    {
        if (index < 0 || index >= mRewardInfos.Count)
        {
            return null;
        }
        return mRewardInfos[index];
    }

    public void SetDestData(RewardType type, RewardDestData data)
    {
        RewardInfo info = mRewardInfos[(int)type];
        info.mMoney = data.mMoney;
        info.mDestNum = data.mDestNum;
        // A target of exactly 10000000 marks the entry as collected whatever its count. Otherwise
        // the state is recomputed from the stored count, which can move it back to RS_PROCESS.
        if (info.mDestNum == 10000000)
        {
            info.mState = RewardState.RS_HAVEGET;
        }
        else
        {
            info.mState = info.mCurrentNum >= info.mDestNum ? RewardState.RS_MAYGET : RewardState.RS_PROCESS;
        }
        
        if (mUI != null)
        {
            mUI.UpdateUI(type, info);
        }
        if (mMainUI != null)
        {
            mMainUI.UpdateUI();
        }
		if (null != mTableUi )
		{
			mTableUi.RewardIcon();	
		}
    }

    public void ReqReward(RewardType type)
    {
        // Claims are sent only from RS_MAYGET. The local state is not changed here, so a repeat
        // call sends another request until a server update arrives.
        if (mRewardInfos[(int)type].mState != RewardState.RS_MAYGET)
        {
            return;
        }

        MSG_CLIENT2CENTER_REQ_REWARD reqMsg;
        reqMsg.mId = (uint)MSG_ENUM.CLIENT2CENTER_REQ_REWARD;
        reqMsg.mAccId = Net.msInstance.GetAccID();
        reqMsg.mRewardID = (uint)type;
        int length = 0;
        byte[] buffer = StructConvert.StructToBytes(reqMsg, out length);
        Net.msInstance.SendMessage(buffer, length);
        if(type == RewardType.RT_DAY)
        {
            // For the daily reward, the login data gets the next target (mDestNum + 1) and the
            // payout, with the claimable flag cleared.
            GameManager.msSystemData.SetLoginData((int)mRewardInfos[(int)RewardType.RT_DAY].mDestNum + 1, (int)mRewardInfos[(int)RewardType.RT_DAY].mMoney, false);
        }
        if (mMainUI != null)
        {
            mMainUI.UpdateUI();
        }
		if (null != mTableUi)
		{
			mTableUi.RewardIcon();	
		}
    }

    public void UpdateRewardState(List<RewardInitStatus> states)
    {
        if (states == null)
        {
            return;
        }

        for (int i = 0; i < states.Count; i++)
        {
            // The id is used directly as a slot index, and the state is cast as-is, so server
            // values must match the RewardState numbering.
            int index = (int)states[i].id;
            mRewardInfos[index].mDestNum = states[i].dest;
            mRewardInfos[index].mMoney = states[i].money;
            mRewardInfos[index].mState = (RewardState)states[i].state;
        }

        // Login data is refreshed after every batch and is flagged claimable only when the daily
        // slot is RS_MAYGET.
        GameManager.msSystemData.SetLoginData((int)mRewardInfos[(int)RewardType.RT_DAY].mDestNum + 1, (int)mRewardInfos[(int)RewardType.RT_DAY].mMoney, mRewardInfos[(int)RewardType.RT_DAY].mState == RewardState.RS_MAYGET);
        if (mUI != null)
        {
            mUI.UpdateUI();
        }
        if (mMainUI != null)
        {
            mMainUI.UpdateUI();
        }
		if (null != mTableUi)
		{
			mTableUi.RewardIcon();	
		}
    }

	public void ExChangeResult(uint exchangeId)
    {
        // Hides the progress indicator before any result dialog is shown.
        if (GameManager.sGameFunctionMgr != null)
        {
            GameManager.sGameFunctionMgr.HideProcess();
        }
		switch (exchangeId)
		{
			// Result codes 0, 1 and 2 each show a fixed single-button dialog; any other code shows
			// nothing.
			case 0:
            {
				GameManager.sGameFunctionMgr.Show("您的兑换申请将在1-3个工作日内处理，请耐心等候！谢谢！", MessageBox.DialogType.OK, null, null);
				break;
            }
			case 1:
            {
				GameManager.sGameFunctionMgr.Show("为了保障您的账户安全，请绑定手机后进行兑换", MessageBox.DialogType.OK, null, null);
				break;
            }
			case 2:
			{
                GameManager.sGameFunctionMgr.Show("您的奖券不足，请勿进行不当操作", MessageBox.DialogType.OK, null, null);
				break;
            }
			default:
			{
				break;
			}			
		}
    }

    public void SetMainui(UIManage ui)
    {
        mMainUI = ui;
        if (mMainUI != null)
        {
            mMainUI.UpdateUI();
        }
    }

    public bool IsShowIcon()
    {
        // The loop stops before the last slot, so a claimable daily reward on its own does not
        // light the icon.
        for (int i = 0; i < mRewardInfos.Count - 1; i++)
        {
            if (mRewardInfos[i].mState == RewardState.RS_MAYGET)
            {
                return true;
            }
        }
      return false;
    }
}
