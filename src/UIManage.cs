using UnityEngine;

/// <summary>
/// Main lobby screen. While enabled it registers with the room, friend, player and reward managers,
/// which can call UpdateUI to refresh badge icons and the phone-binding title. Each open or back
/// handler records mButtonId, plays the splash tween forward or in reverse, and hides the current
/// panel. OnSplashFinished then shows the panel matching mButtonId. Start opens the notice at most
/// once per day, shows the match dialog once and sends the device ID once.
/// </summary>
public class UIManage : MonoBehaviour 
{
	public GameObject mMainPanel;
	public GameObject mInfoPanel;
	public GameObject mSettingPanel;
	public GameObject mFrienPanel;
	public GameObject mRankPanel;
	public GameObject mShopPanel;
	public GameObject mRewardPanel;
	public GameObject mNoticePanel;
	public GameObject mPersonalRoom;
	public GameObject mMatchRoom;
	public GameObject mPhoneBound;

	public TweenAlpha mSplashScreen;
	
	/// <summary>
	/// Last navigation request. Odd values 1–17 name a panel to open and even values 2–18 return to
	/// main. 13 and 14 belong to the notice.
	/// </summary>
	private int mButtonId = 0;
	
	public void UpdateUI()
	{
		bool IsCanRefresh = false;
		if(GameManager.Friend.HaveNewFrienInfo() == true)
		{
			mFrienIcon.SetActive(true);
			IsCanRefresh = true;
		}else
		{
			mFrienIcon.SetActive(false);
		}

		if(GameManager.RewardData.IsShowIcon() == true)
		{
			mRewardIcon.SetActive(true);
		}else
		{
			mRewardIcon.SetActive(false);
		}
		
		// The more icon follows only the friend flag; the reward icon does not affect it.
		mMoreIcon.SetActive(IsCanRefresh);

		// The binding title stays visible until the account is bound.
		if(GameManager.msPlayerData.GetPlayerInfo().dwIsBound == 1)
		{
			mTitle_bound.SetActive(false);
		}else
		{
			mTitle_bound.SetActive(true);
		}
	}
	
	void OnEnable()
	{
		if(GameManager.msRoomData != null)
		{
			GameManager.msRoomData.SetUImanage(this);
		}
		
		if(GameManager.Friend != null)
		{
			GameManager.Friend.SetMainUI(this);
		}

		if(GameManager.msPlayerData != null)
		{
			GameManager.msPlayerData.SetMainUI(this);
		}

		if(GameManager.RewardData != null)
		{
			GameManager.RewardData.SetMainui(this);
		}
	}
	
	void OnDisable()
	{
		if(GameManager.msRoomData != null)
		{
			GameManager.msRoomData.SetUImanage(null);
		}
		
		if(GameManager.Friend != null)
		{
			GameManager.Friend.SetMainUI(null);
		}

		if(GameManager.msPlayerData != null)
		{
			GameManager.msPlayerData.SetMainUI(null);
		}

		if(GameManager.RewardData != null)
		{
			GameManager.RewardData.SetMainui(null);
		}
	}
	
	void Start()
	{
		// mShowNotifyDay is the first day (counted from year 1) on which the notice may open again.
		// Opening on day 40 stores 41, so the notice shows once per day.
		int nextShowDay = GameManager.msRoomData.mShowNotifyDay;
		System.DateTime dt = System.DateTime.Now;
		if(dt.Ticks / System.TimeSpan.TicksPerDay >= nextShowDay)
		{
			// 13 has no case in OnSplashFinished, so a splash finishing later opens nothing extra.
			mButtonId = 13;
			mNoticePanel.SetActive(true);
			GameManager.msRoomData.mShowNotifyDay = (int)(dt.Ticks / System.TimeSpan.TicksPerDay) + 1;
		}

		if(GameManager.msPlayerData.GetPlayerInfo().dwIsBound == 1)
		{
			mTitle_bound.SetActive(false);
		}else
		{
			mTitle_bound.SetActive(true);
		}

		//比赛消息包
		if(GameManager.SpringMessage == true)
		{
			GameManager.sGameFunctionMgr.ShowSpringDialog();
			// Cleared after showing, so the dialog appears only once until the flag is set again.
			GameManager.SpringMessage = false;
		}

		// The flag lives on GameManager, so the device ID is sent only once even if this screen
		// starts again.
		if(!GameManager.IsSendDevId)
		{
			SendDevID();
			GameManager.IsSendDevId = true;
		}
	}

	public GameObject mTitle_bound;

	public GameObject mFrienIcon;
	public GameObject mRewardIcon;
	public GameObject mMoreIcon;
	
	/// <summary>
	/// Sends the account ID together with Unity's deviceUniqueIdentifier in a DEVIdentifier
	/// message.
	/// </summary>
	public void SendDevID()
	{
		MSG_CLIENT2CENTER_DEVIdentifier Msg;
		Msg = new MSG_CLIENT2CENTER_DEVIdentifier();
		Msg.mId = (uint)MSG_ENUM.CLIENT2CENTER_DEVIdentifier;
		Msg.mAccId = Net.msInstance.GetAccID();
		Msg.mcontent = SystemInfo.deviceUniqueIdentifier;
		byte[] pBuff = Msg.ToBytes();
		Debug.Log(Msg.mAccId);
		Net.msInstance.SendMessage(pBuff, pBuff.Length);
	}
	
	/// <summary>
	/// Only IDs with a case open a panel. 0, 13 and 14 leave every panel as it is.
	/// </summary>
	public void OnSplashFinished()
	{
		//在这里开面板
		switch(mButtonId)
		{
		case 1:
			mInfoPanel.SetActive(true);
			break;
		case 3:
			mSettingPanel.SetActive(true);
			break;
		case 5:
			mFrienPanel.SetActive(true);
			break;
		case 7:
			mRankPanel.SetActive(true);
			break;
		case 9:
			mShopPanel.SetActive(true);
			break;
		case 11:
			mRewardPanel.SetActive(true);
			break;
		case 15:
			mPersonalRoom.SetActive(true);
			break;
		case 17:
			mMatchRoom.SetActive(true);
			break;
		case 2:
		case 4:
		case 6:
		case 8:
		case 10:
		case 12:
		case 16:
		case 18:
			mMainPanel.SetActive(true);
			break;
		}
	}
	
	/// <summary>
	/// Open handlers hide the main panel immediately; the target panel appears only when
	/// OnSplashFinished runs.
	/// </summary>
	public void OnPersonInfoClick()
	{
		mButtonId = 1;
		mSplashScreen.PlayForward();
		
		mMainPanel.SetActive(false);
	}
	
	/// <summary>
	/// Back handlers hide the sub-panel now and rely on OnSplashFinished to show the main panel
	/// again.
	/// </summary>
	public void OnPersonInfoBack()
	{
		mButtonId = 2;
		mSplashScreen.PlayReverse();
		mInfoPanel.SetActive(false);
	}
	
	public void OnSetPanel()
	{
		mButtonId = 3;
		mSplashScreen.PlayForward();
		
		mMainPanel.SetActive(false);
	}

	public UIInput mContent;
	
	/// <summary>
	/// Leaving settings also clears the unsent feedback text.
	/// </summary>
	public void OnSetBack()
	{
		mContent.value = string.Empty;
		mButtonId = 4;
		mSplashScreen.PlayReverse();
		mSettingPanel.SetActive(false);
	}
	
	public void OnFrienPanel()
	{
		mButtonId = 5;
		mSplashScreen.PlayForward();
		
		mMainPanel.SetActive(false);
	}
	
	public void OnFriendBack()
	{
		mButtonId = 6;
		mSplashScreen.PlayReverse();
		mFrienPanel.SetActive(false);
	}
	
	public void OnRankPanel()
	{
		mButtonId = 7;
		mSplashScreen.PlayForward();
		
		mMainPanel.SetActive(false);
	}
	
	public void OnRankBack()
	{
		mButtonId = 8;
		mSplashScreen.PlayReverse();
		mRankPanel.SetActive(false);
	}
	
	public void OnShopPanel()
	{
		mButtonId = 9;
		mSplashScreen.PlayForward();
		
		mMainPanel.SetActive(false);
	}
	
	public void OnShopBack()
	{
		mButtonId = 10;
		mSplashScreen.PlayReverse();
		mShopPanel.SetActive(false);
	}
	
	public void OnRewardPanel()
	{
		mButtonId = 11;
		mSplashScreen.PlayForward();
		
		mMainPanel.SetActive(false);
	}
	
	public void OnRewardBack()
	{
		mButtonId = 12;
		mSplashScreen.PlayReverse();
		mRewardPanel.SetActive(false);
	}
	
	/// <summary>
	/// The notice toggles directly, without the splash tween.
	/// </summary>
	public void OnNoticePanel()
	{
		mButtonId = 13;
		mNoticePanel.SetActive(true);
	}
	
	public void OnNoticeBack()
	{
		mButtonId = 14;
		mNoticePanel.SetActive(false);
	}
	
	public void OnOpenPersonalRoom()
	{
		mButtonId = 15;
		mSplashScreen.PlayForward();
		
		mMainPanel.SetActive(false);
	}
	
	public void OnOffPersonalRoom()
	{
		mButtonId = 16;
		mSplashScreen.PlayReverse();
		mPersonalRoom.SetActive(false);
	}

	public void OnOpenMatchRoom()
	{
		mButtonId = 17;
		mSplashScreen.PlayForward();
		
		mMainPanel.SetActive(false);
	}
	
	public void OnOffMatchRoom()
	{
		mButtonId = 18;
		mSplashScreen.PlayReverse();
		mMatchRoom.SetActive(false);
	}

	public void OnPhoneBound()
	{
		mPhoneBound.SetActive(true);
	}

	//客户反馈相关
	public void OnSubmit()
	{
		if(mContent.value == string.Empty)
		{
			GameManager.sGameFunctionMgr.Show("内容不能为空",MessageBox.DialogType.OK);
		}else
		{
			// The check uses >=, so at most 179 characters pass. SendEmail allows 180.
			if(mContent.value.Length >= 180)
			{
				GameManager.sGameFunctionMgr.Show("内容超出限制",MessageBox.DialogType.OK);
				return;
			}
			
			MSG_CLIENT2CENTER_FADEBACK Msg;
			Msg.mId = (uint)MSG_ENUM.CLIENT2CENTER_FADEBACK;
			Msg.mAccId = Net.msInstance.GetAccID();
			Msg.strTitile = "Feedback";
			Msg.strContent = mContent.value;
			// Feedback sends 0 here, whereas store exchanges put a reward slot in mGold.
			Msg.mGold = 0;
			byte[] pBuff = Msg.ToBytes();
			Net.msInstance.SendMessage(pBuff, pBuff.Length);
			mContent.value = string.Empty;
			// Returns through the splash to the main panel.
			OnSetBack();
		}
	}
}
