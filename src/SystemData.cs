/*
 * Client-side store for sign-in reward data, the notice list and three on/off settings. Setters
 * for notices and sign-in data call UpdateUI on the registered NotifyPanelUI, if any, so the panel
 * redraws as data arrives; SetNotifyUI also redraws once on registration. The settings are indexed
 * by Config and saved or loaded as three bools in enum order.
 */
using UnityEngine;

using System.Collections.Generic;

public class SystemData
{

	//签到信息
	private int mLoginDay;
	private int mLoginRewardMoney;
	private bool mIsMayGet;

	//公告信息
	private List<NotifyData> mNotifyData;

	private NotifyPanelUI mNotifyUI;

	//系统的设置信息
	public enum Config
	{
		MUSIC_CONFIG =0,
		SOUND_CONFIG,
		CARD_CONFIG
	}
	/// <summary>
	/// One flag per Config value, indexed by its integer; the constructor turns music and sound on
	/// and card off.
	/// </summary>
	private bool[] mOpend = new bool[3];

	public class NotifyData
	{
		public int Type;
		public string	strTitle;
		public string	strTime;
		public int		ContentCount;
		public	string[] strContent;
	};
	public SystemData()
	{
		mNotifyData = new List<NotifyData>();

		for (int i = 0; i < 3; ++i)
		{
			mOpend[i] = true;
		}
		mOpend[(int)Config.CARD_CONFIG] = false;
	}
	//提交会话意见  
	public void CommitFeedBack(string title,string content)
	{
		MSG_CLIENT2CENTER_FADEBACK sMsg;
		sMsg.mId = (uint)MSG_ENUM.CLIENT2CENTER_FADEBACK;
		sMsg.mAccId = Net.msInstance.GetAccID();
		// The title is sent with the prefix "Feedback", and the gold field is set to 0.
		sMsg.strTitile = "Feedback" + title;
		sMsg.strContent = content;
		sMsg.mGold = 0;
		
		byte[] sendBuf = sMsg.ToBytes();
		Net.msInstance.SendMessage (sendBuf,sendBuf.Length);
	}
	public List<NotifyData> GetNotifyData()
	{
		return mNotifyData;
	}
	public void SetNotifyUI(NotifyPanelUI ui)
	{
		mNotifyUI = ui;
		if (mNotifyUI != null)
		{
			mNotifyUI.UpdateUI();
		}

	}
	public void SetNotifyData(List<NotifyData> data)
	{
		// The list is stored by reference, so later changes by the caller show up in
		// GetNotifyData.
		mNotifyData = data;
		
		if (mNotifyUI != null)
		{
			mNotifyUI.UpdateUI ();
		}
	}
	public void SetLoginData(int nDay, int nMoney, bool isMayGet)
	{
		mLoginDay = nDay;
		mLoginRewardMoney = nMoney;
		mIsMayGet = isMayGet;

		if (mNotifyUI != null)
		{
			mNotifyUI.UpdateUI ();
		}

	}

	public int GetLoginDay()
	{
		return mLoginDay;
	}
	public int GetLoginMoney()
	{
		return mLoginRewardMoney;
	}
	public bool IsMayGet()
	{
		return mIsMayGet;
	}

	//尽量少调用，因为每次add都会刷新
	public void AddNotifyData(NotifyData data)
	{
		mNotifyData.Add (data);

		if (mNotifyUI != null)
		{
			mNotifyUI.UpdateUI();
		}

	}


	public bool IsConfigOpen(Config cf)
	{
		return mOpend [(int)cf];
	}
	public void SetConfig(Config cf, bool bConfig)
	{
		mOpend [(int)cf] = bConfig;
	}

	//Read Write
	public void ReadConfigData(StreamFile file)
	{
		// Reads exactly three bools in MUSIC, SOUND, CARD order, matching WriteConfigData; a file
		// written in another order would swap settings.
		for (int i = 0;i < 3;++i)
		{
			bool data = true;
			file.Read (out data);
			mOpend[i] = data;
		}
	}

	public void WriteConfigData(StreamFile file)
	{
		for (int i = 0;i < 3;++i)
		{
			file.Write (mOpend[i]);
		}
	}
}
