/*
 * Fills the player profile panel from the shared player data and sends the player's edits and
 * button clicks back to it. While enabled, the panel registers itself with
 * GameManager.msPlayerData. UpdateUI reads the current PlayerInfoData and the day battle list,
 * then sets every label, toggle, slider and phone-binding widget. GetNextLevel turns a total exp
 * value into progress within the current level, using the threshold tables for both the VIP bar
 * and the game bar. Clicks arrive in OnWidgetClick as numeric IDs and open sub-panels or dialogs,
 * while OnSubmit and OnSelectSex send name and sex changes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 玩家信息界面UI
/// </summary>
public class PlayerInfoUI : LibClickResponseWidget
{
    public UILabel          mIDLabel;
    public UISprite         mHeadImage;
    public UIInput          mNameInput;
    public UIToggle         mBoySexSelect;
    public UIToggle         mGirlSexSelect;
    public UILabel          mMoneyLabel;
    public UILabel          mGoldLabel;
    public UILabel          mTitleLabel;
    public UILabel          mWinDesc;
    public UILabel          mRatioLabel;
    public UILabel          mVipLevelLabel;
    public UILabel          mVipExpLabel;
    public UILabel          mGameExpLabel;
    public UISlider         mVipSlider;
    public UISlider         mGameSlider;
    public GameObject       mManHeadSelect;
    public GameObject       mWomanHeadSelect;
  
    public UILabel          mBTHIDLabel;
    public UISprite         mBTHeadImage;
    public UILabel          mBTTotalLabel;
    public UILabel          mBTWin;
    public UILabel          mBTWinMoney;
    public UITextList       mBattleInfoLabel;

    public UILabel          mTrumpetLabel;
    public UILabel          mDoubleLabel;

    public GameObject       mPhoneBound;
    public GameObject       mPhoneUnBound;
    public GameObject       mResetCode;
    public GameObject       mResetCoded;

    public GameObject       mResetCodePanel;
    public GameObject       mPhoneBoundPanel;
    public GameObject       mPhoneUnBoundPanel;
    public GameObject       mCommitCardPanel;

    // 游戏ExpData
    private uint[]      mExpData =
        new uint[]    { 0, 400, 2500, 10000, 20000, 40000, 80000, 120000, 180000, 250000 };

    // vipExpdata
    private uint[]      mVipExpData =
        new uint[]    { 0, 50000, 250000, 500000, 1000000, 2500000, 5000000, 10000000, 20000000, 30000000, 50000000 };

    /// <summary>
    /// Registers this panel with the shared player data only while it is enabled; OnDisable clears
    /// the registration so a hidden panel is not left as the target.
    /// </summary>
    void OnEnable()
    {
        if (GameManager.msPlayerData != null) 
        {
            GameManager.msPlayerData.SetInfoUI(this);
        }
    }

    void OnDisable()
    {
        if (GameManager.msPlayerData != null) 
        {
            GameManager.msPlayerData.SetInfoUI(null);
        }
    }

    // 更新界面
    public void UpdateUI()
    {
        // Without player data nothing is written, so every widget keeps whatever it showed last.
        if (GameManager.msPlayerData == null) 
        {
            return;
        }
        
        PlayerInfoData tInfo = GameManager.msPlayerData.GetPlayerInfo();

        // 基本属性
        mIDLabel.text = tInfo.dwAccID.ToString();
        mNameInput.value = tInfo.strNicName;
        // The sprite name is H, then the sex value, then the one-based head index; sex 1 with head
        // index 0 gives H11.
        mHeadImage.spriteName = "H" + tInfo.dwSex.ToString() + (tInfo.dwHeadIndex + 1).ToString();

        // Only sex 0 selects the boy toggle; any other value selects the girl toggle.
        if (tInfo.dwSex == 0) 
        {
            mBoySexSelect.value = true;
            mGirlSexSelect.value = false;
        } 
        else 
        {
            mBoySexSelect.value = false;
            mGirlSexSelect.value = true;
        }

        // money
        mMoneyLabel.text       = tInfo.dwGameMoney.ToString();
        mGoldLabel.text        = tInfo.dwGoldMoney.ToString();
        // dwTitle is used directly as an index, so it must lie within PlayerData.sTitleString.
        mTitleLabel.text       = PlayerData.sTitleString[tInfo.dwTitle];
        uint totalnum = tInfo.dwWinNum + tInfo.dwLostNum + tInfo.dwNoLostNum;
        mWinDesc.text          = tInfo.dwWinNum.ToString() + "胜/" + totalnum.ToString() + "总";
        // With no games played the ratio shows 100% instead of dividing by zero; 3 wins out of 8
        // games gives 37.5%.
        string ratio = "100%";
        if(totalnum>0)
        {
            float fRatio = (float)tInfo.dwWinNum * 100f/(float)totalnum;
            ratio = fRatio.ToString("F1") + "%";
        }
        mRatioLabel.text       = ratio;

        // Vip
        mVipLevelLabel.text    = "VIP" + tInfo.dwVipLevel.ToString();
        // exp is reused here. It goes in as total exp and comes back as progress within the
        // current level.
        uint exp = tInfo.dwVipExp;
        uint nextvip = GetNextLevel(mVipExpData, tInfo.dwVipLevel, ref exp);
        mVipExpLabel.text      = exp.ToString() + "/" + nextvip.ToString();
        // Each table threshold is larger than the one before and exp is capped to the span, so the
        // slider value stays between 0 and 1.
        mVipSlider.value = (float)exp / (float)nextvip;

        // Exp
        exp = tInfo.dwExp;
        // Same conversion against the game exp table; at level 9 or above GetNextLevel reports the
        // last span as both progress and total, so the bar shows full.
        uint nextexp = GetNextLevel(mExpData, tInfo.dwLevel, ref exp);
        mGameExpLabel.text     = exp.ToString() + "/" + nextexp.ToString();
        mGameSlider.value = (float)exp / (float)nextexp;

        // The battle summary reuses the ID text and head sprite set above, so these lines must
        // stay after them.
        mBTHIDLabel.text        = mIDLabel.text;
        mBTHeadImage.spriteName = mHeadImage.spriteName;
        // totalnum is reused here for today's counts only.
        totalnum = tInfo.dwDayWinNum + tInfo.dwDayLostNum + tInfo.dwDayNoLostNum;
        mBTTotalLabel.text      = totalnum.ToString();
        mBTWin.text             = tInfo.dwDayWinNum.ToString();

        #region 游戏信息
        // 每日战绩
        string[] roomNames = new string[] { "三精场", "五精场", "单别杠场", "双别杠场", "比赛场", "私人场" };
        // roomType indexes the six room names and hType the seven result texts, so both must stay
        // within those arrays; the bracketed hex codes are colour tags rendered by the label.
        string[] resultDescs = new string[] { "赢取一局,获得[cfcf00]", "自摸一局,获得[cfcf00]", "放冲，输掉[ffffff]", "放冲，输掉[ffffff]", "输掉[ffffff]", "输掉[ffffff]", "黄牌，失去[ffffff]" };
        // The list is cleared first so repeated calls rebuild it instead of appending to it.
        mBattleInfoLabel.Clear();
        List<DayBattleInfo> battleList = GameManager.msPlayerData.GetDayBattleList();
        if (battleList == null || battleList.Count == 0) 
        {
            // A missing or empty list shows a single placeholder line instead.
            mBattleInfoLabel.Add("今天还没有参加游戏，马上开始玩游戏吧");
        } 
        else 
        {
            for (int i = 0; i < battleList.Count; i++) 
            {
                DayBattleInfo battle = battleList[i];

                // 时间
                uint second = battle.time % 60;
                // battle.time is split into minutes and seconds, with the seconds padded to two
                // digits; 125 becomes 2:05.
                string secondText = second.ToString();
                if (second < 10)
                {
                    secondText = "0" + secondText;
                }
                string line = "[003f00]" + (battle.time / 60).ToString() + ":" + secondText + "[3F0000]您在[00003f]";

                // 房间与结果
                int money = Mathf.Abs(battle.money);
                // The sign of money is dropped by Mathf.Abs, so only its magnitude is printed
                // after the chosen result text.
                line = line + roomNames[battle.roomType] + "[2F002F]" + battle.baseMoney.ToString() + "[3F0000]倍房间中"
                    + resultDescs[battle.hType] + money.ToString() + "[3F0000]金币";

                // 奖券
                if (battle.Gold > 0)
                {
                    // The ticket part is appended only when the battle has a positive Gold count.
                    line = line + ",[cfcf00]" + battle.Gold.ToString() + "[3F0000]奖券";
                }

                mBattleInfoLabel.Add(line + "\r\n");
            }
        }

        #endregion
        // 每日盈利
        float daywin = GameManager.msPlayerData.GetDayWinMoney();
        // Above 10000 the amount is shown in ten-thousands with one decimal, so 25000 becomes
        // 2.5万; exactly 10000 still prints in full.
        if (daywin > 10000)
        {
            daywin /= 10000;
            mBTWinMoney.text = daywin.ToString("F1") + "万";
        }
        else
        {
            mBTWinMoney.text = GameManager.msPlayerData.GetDayWinMoney().ToString();
        }

        mTrumpetLabel.text = "喇叭" + tInfo.dwNumTrumpet.ToString() + "个";
        mDoubleLabel.text = "双倍卡" + tInfo.dwNumDoublecard.ToString() + "个";
        // Only a value of exactly 1 counts as bound and swaps both widget pairs; any other value
        // shows the opposite pair.
        if (tInfo.dwIsBound == 1)
        {
            mPhoneBound.SetActive(false);
            mPhoneUnBound.SetActive(true);
            mResetCode.SetActive(true);
            mResetCoded.SetActive(false);
        }
        else
        {
            mPhoneBound.SetActive(true);
            mPhoneUnBound.SetActive(false);
            mResetCode.SetActive(false);
            mResetCoded.SetActive(true);
        }
    }
    // 得到相应的等级
    public uint GetNextLevel(uint[] expTable, uint level, ref uint exp)
    {
        // 超过最后的级别了
        if (level >= expTable.Length - 1) 
        {
            // From the last level on, progress and span are both set to the final threshold gap,
            // for example 50000000 - 30000000 = 20000000 in the VIP table, so callers show a full
            // bar; this needs a table with at least two entries.
            exp = expTable[expTable.Length - 1] - expTable[expTable.Length - 2];
            return exp;
        }

        // Returns the exp span of the current level and turns exp into progress within it, capped
        // at that span. For example, level 2 with 4000 exp in the game table gives 1500 of 7500.
        exp = exp < expTable[level] ? 0 : exp - expTable[level];
        uint nextexp = expTable[level + 1] - expTable[level];

        if (exp > nextexp) 
        {
            exp = nextexp;
        } 
        else if (exp < 0)
        {
            exp = 0;
        }

        return nextexp;
    }

    public override void OnWidgetClick(int ID)
    {
        // All click actions are skipped while no player data exists.
        if (GameManager.msPlayerData == null) 
        {
            return;
        }

        // 0 opens the card panel, 1 asks for confirmation with BackToLogin as the OK callback, 2
        // to 4 open the phone and reset panels, 5 shows a notice, 6 opens a head picker; other IDs
        // do nothing.
        switch (ID) 
        {
            case 0:
                mCommitCardPanel.SetActive(true);
                break;
            case 1:
                if (GameManager.sGameFunctionMgr != null) 
                {
                    GameManager.sGameFunctionMgr.Show("返回登录界面",
                                                      MessageBox.DialogType.OKCANCEL,
                                                      BackToLogin, null);
                }
                break;
            case 2:
                mPhoneBoundPanel.SetActive(true);
                break;
            case 3:
                mPhoneUnBoundPanel.SetActive(true);
                break;
            case 4:
                mResetCodePanel.SetActive(true);
                break;
            case 5:
                GameManager.sGameFunctionMgr.Show("请先进行手机绑定", MessageBox.DialogType.OK, null, null);
                break;
            case 6:
                // The picker is chosen by the stored sex with the same rule as UpdateUI: 0 opens
                // the male list.
                if (GameManager.msPlayerData.GetPlayerInfo().dwSex == 0)
                    mManHeadSelect.SetActive(true);
                else
                    mWomanHeadSelect.SetActive(true);
                break;
            default:
                break;
        }
    }
    
    /// <summary>
    /// Runs only when the player confirms the dialog; friend data is released before the network
    /// logout.
    /// </summary>
    private void BackToLogin()
    {
        GameManager.Friend.Realease();
        Net.msInstance.LogOut();
    }


    // 改名字，输入文本后回车
    public void OnSubmit()
    {
        if (GameManager.msPlayerData == null) 
        {
            return;
        }

        // The entered text is passed on exactly as typed; nothing here checks it.
        GameManager.msPlayerData.ChangeName(mNameInput.value);
    }

    public void OnSelectSex()
    {
        // UIToggle.current is the toggle that raised the change event; when it is on, sex 0 is
        // sent, otherwise 1.
        if (UIToggle.current.value) 
        {
            GameManager.msPlayerData.ChangeSex(0);
        } 
        else 
        {
            GameManager.msPlayerData.ChangeSex(1);
        }
    }
}
