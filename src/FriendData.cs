/*
 * Keeps the client's friend list, pending friend requests and mail, and sends matching requests to
 * the center server through Net.msInstance. Server syncs replace whole lists, single additions
 * skip entries whose player or mail id is already present, and each change redraws the friend
 * panel and the main UI when they are attached. Removals and read flags change the local lists at
 * once alongside the server request, without waiting for a reply, while AddFriend(int) only sends
 * a request and changes nothing locally.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class FriendInfo
{
	public int PlayerId;//玩家ID
	public string PlayerName;//玩家名字
	public int Playersex;//性别 男或者女
	public int Title;//头衔序号，等级序号
	public int Winratio;//胜率
	public int HeadIndex;//玩家头像的索引
}
/// <summary>
/// Mail entry; mailId is the key for dedup, viewing and deletion, and mIsread 0 counts as unread.
/// </summary>
public class MessageInfo
{
	public uint mailId;
	public uint plyaerid;//玩家ID
	public string playerName;
	public string title;//消息标题
	public string content;//消息内容
	public uint mIsread;//是否已读
}

/// <summary>
/// Same fields as FriendInfo plus AddId; AddaddFriend treats AddId 2 as an accepted request and
/// turns it into a friend.
/// </summary>
public class AddFriendInfo
{
	public int PlayerId;//玩家ID
	public string PlayerName;//玩家名字
	public int Playersex;//性别 男或者女
	public int Title;//头衔序号，等级序号
	public int Winratio;//胜率
	public int HeadIndex;//玩家头像的索引
	public int AddId;//审核状态
}
public class FriendData
{
	private List<FriendInfo> mFriendInfos;
	private List<AddFriendInfo> mAddFriendInfos;
	private List<MessageInfo> mMsgInfos;
	private FriendPanelUI mUI = null;
	private UIManage mMainUI = null;

	private bool mIsHaveNewFrienInfo = false;
	
	public FriendData()
	{
		mFriendInfos = new List<FriendInfo>();
		mAddFriendInfos = new List<AddFriendInfo>();
		mMsgInfos = new List<MessageInfo>();
	}

	public void SetMainUI(UIManage ui)
	{
		mMainUI = ui;
		if (mMainUI != null)
		{
			mMainUI.UpdateUI();
		}
	}

	/// <summary>
	/// True while any friend request is pending or any mail is unread; with no requests and no mail
	/// it is false, since GetIsAllRead returns true on an empty list.
	/// </summary>
	public bool HaveNewFrienInfo()
	{
		if(mAddFriendInfos.Count == 0 && GetIsAllRead())
		{
			mIsHaveNewFrienInfo = false;
		}
		else
		{
			mIsHaveNewFrienInfo = true;
		}
		return mIsHaveNewFrienInfo;
	}
	/// <summary>
	/// Empties the lists in place, so lists handed out earlier by the getters are emptied too.
	/// </summary>
	public void Realease()
	{
		mFriendInfos.Clear();
		mAddFriendInfos.Clear();
		mMsgInfos.Clear();
	}
	public void SetUI(FriendPanelUI ui)
	{
		mUI = ui;
		if (mUI != null)
		{
			mUI.UpdateUI();
		}
		if (mMainUI != null)
		{
			mMainUI.UpdateUI();
		}
	}
	//同步好友
	public void SyncFriends(List<FriendInfo> friends)
	{
		// The caller's list is stored itself, so later changes by either side show in both.
		mFriendInfos = friends;
		
		if (mUI != null)
		{
			mUI.UpdateUI();
		}
		if (mMainUI != null)
		{
			mMainUI.UpdateUI();
		}
	}

	//同步好友请求
	public void SyncAddFriends(List<AddFriendInfo> addfriends)
	{
		mAddFriendInfos = addfriends;

		if (mUI != null)
		{
			mUI.UpdateUI();
		}
		if (mMainUI != null)
		{
			mMainUI.UpdateUI();
		}
	}
	
	//同步邮件
	public void SyncMails(List<MessageInfo> mails)
	{
		mMsgInfos = mails;

		if (mUI != null)
		{
			mUI.UpdateUI();
		}
		if (mMainUI != null)
		{
			mMainUI.UpdateUI();
		}
	}

	public void AddFriend(FriendInfo info)
	{
		for (int i = 0; i < mFriendInfos.Count; i++)
		{
			if(mFriendInfos[i].PlayerId == info.PlayerId)
			{
				return;
			}
		}

		if(mFriendInfos == null)
		{
			mFriendInfos = new List<FriendInfo>();
			mFriendInfos.Add(info);
		}
		else
		{
			mFriendInfos.Add(info);
		}
		if (mUI != null)
		{
			mUI.UpdateUI();
		}
		if (mMainUI != null)
		{
			mMainUI.UpdateUI();
		}
	}
	 
	public void AddaddFriend(AddFriendInfo info)
	{
		// AddId 2: the request is copied field by field into a FriendInfo and goes through
		// AddFriend's duplicate check instead of the request list.
		if(info.AddId == 2)
		{
			FriendInfo friendinfo = new FriendInfo();
			friendinfo.PlayerId = info.PlayerId;
			friendinfo.PlayerName = info.PlayerName;
			friendinfo.Playersex = info.Playersex;
			friendinfo.Title = info.Title;
			friendinfo.Winratio = info.Winratio;
			friendinfo.HeadIndex = info.HeadIndex;
			AddFriend(friendinfo);
			return;
		}
		// Any other AddId is a pending request, kept once per player id.
		for (int i = 0; i < mAddFriendInfos.Count; i++)
		{
			if(mAddFriendInfos[i].PlayerId == info.PlayerId)
			{
				return;
			}
		}
		
		if(mFriendInfos == null)
		{
			mAddFriendInfos = new List<AddFriendInfo>();
			mAddFriendInfos.Add(info);
		}
		else
		{
			mAddFriendInfos.Add(info);
		}
		if (mUI != null)
		{
			mUI.UpdateUI();
		}
		if (mMainUI != null)
		{
			mMainUI.UpdateUI();
		}
	}

	public void AddMail(MessageInfo mail)
	{
		for (int i = 0; i < mMsgInfos.Count; i++)
		{
			if(mMsgInfos[i].mailId == mail.mailId)
			{
				return;
			}
		}

		if(mMsgInfos == null)
		{
			mMsgInfos = new List<MessageInfo>();
			mMsgInfos.Add(mail);

		}
		else
		{
			mMsgInfos.Add(mail);
		}
		if (mUI != null)
		{
			mUI.UpdateUI();
		}
		if (mMainUI != null)
		{
			mMainUI.UpdateUI();
		}
	}


	//查找好友注意里面做了判断
	public FriendInfo FindFriend(string nFindID)
	{
		// The id is checked as a number, then compared with the account id before the local search.
		int id;
		if (!int.TryParse(nFindID, out id))
		{
			// Null comes back for bad input, the player's own id or an id not in the list; only
			// the first two show a dialog.
			GameManager.sGameFunctionMgr.Show("id不正确", MessageBox.DialogType.OK);
			return null;
		}
		if (id == Net.msInstance.GetAccID())
		{
			GameManager.sGameFunctionMgr.Show("不能查找自己", MessageBox.DialogType.OK);
			return null;
		}

		//查找好友
		return FindInList(id);

	}

	//这个接口申请加好友，加好友这个接口，只有服务器同意后 才加登录玩家的好友列表
	public void AddFriend(int nFindID)
	{
		// At 20 friends no request is sent; with 19 the check still passes.
		if (mFriendInfos.Count >= 20)
		{
			GameManager.sGameFunctionMgr.Show("您的好友数量已经达到上限", MessageBox.DialogType.OK);
			return;
		}

		if (nFindID == Net.msInstance.GetAccID())
		{
			GameManager.sGameFunctionMgr.Show("不能查找自己", MessageBox.DialogType.OK);
			return;
		}

		FriendInfo info = FindInList(nFindID);		
		
		// Only ids not already in the local list lead to a request, and the local list is not
		// changed here.
		if (info == null)
		{
			//申请加好友
			MSG_CLIENT2CENTER_ADD_FRIEND req;
			
			// Declared without new, so C# requires every field of req to be assigned before it is
			// passed to StructToBytes.
			req.mId = (uint)MessageIDs.MSG_CLIENT2CENTER_ADD_FRIEND;
			req.mAccId = Net.msInstance.GetAccID();
			req.mPlayerId = nFindID;
			
			int len = 0;
			byte[] buffer = NetWork.StructConvert.StructToBytes(req, out len);
			Net.msInstance.SendMessage(buffer, len);
		}
		else
		{
			//好友列表中
			GameManager.sGameFunctionMgr.Show("已经是您的好友", MessageBox.DialogType.OK);
			return;
		}
	}


	public void AcceptFriren(AddFriendInfo info,int addId)
	{
		// The request is removed locally before the reply is sent, whatever the addId.
		mAddFriendInfos.Remove(info);
		// Accepting (2) overwrites the request object's name, sex, title, win ratio and head index
		// with the local player's own profile but keeps its PlayerId, so the reply carries the
		// accepter's data.
		if(addId == 2)
		{
			MSG_CLIENT2CENTER_REQ_ADDFRIEND retMsg;
			retMsg.mId = (uint)MessageIDs.MSG_CLIENT2CENTER_REQ_ADDFRIEND;
			retMsg.mAccId = Net.msInstance.GetAccID();
			info.PlayerName = GameManager.msPlayerData.GetPlayerInfo().strNicName;
			info.Playersex =Convert.ToInt32(GameManager.msPlayerData.GetPlayerInfo().dwSex);
			info.Title = Convert.ToInt32(GameManager.msPlayerData.GetPlayerInfo().dwTitle);
			info.Winratio = GameManager.msPlayerData.GetPlayerWinRatio();
			info.HeadIndex = Convert.ToInt32(GameManager.msPlayerData.GetPlayerInfo().dwHeadIndex);
			info.AddId = 2;
			
			retMsg.mAddFriendInfo = info;
			byte[] buffer = retMsg.ToBytes();
			Net.msInstance.SendMessage(buffer, buffer.Length);

		}
		else
		{
			MSG_CLIENT2CENTER_REQ_ADDFRIEND retMsg;
			retMsg.mId = (uint)MessageIDs.MSG_CLIENT2CENTER_REQ_ADDFRIEND;
			retMsg.mAccId = Net.msInstance.GetAccID();
			retMsg.mAddFriendInfo = info;
			// AddFriendInfo is a class, so this also sets AddId on info itself.
			retMsg.mAddFriendInfo.AddId = addId;
			byte[] buffer = retMsg.ToBytes();
			Net.msInstance.SendMessage(buffer, buffer.Length);
		}
		if (mUI != null)
		{
			mUI.UpdateUI();
		}
		if (mMainUI != null)
		{
			mMainUI.UpdateUI();
		}
	}
	//服务器同意之后，加入到自己的好友列表
	public bool AddToFriendList(FriendInfo info)
	{
		// Returns false for an id already in the list, and true after adding and redrawing.
		for (int i = 0; i < mFriendInfos.Count; i++)
		{
			if(mFriendInfos[i].PlayerId == info.PlayerId)
			{
				return false;
			}
		}

		if(mFriendInfos == null)
		{
			mFriendInfos = new List<FriendInfo>();
			mFriendInfos.Add(info);
		}
		else
		{
			mFriendInfos.Add(info);
		}
		if (mUI != null)
		{
			mUI.UpdateUI();
		}
		if (mMainUI != null)
		{
			mMainUI.UpdateUI();
		}
		return true;
	}

	//删除好友
	public void DelFriend(int id)
	{
		for (int i = 0; i < mFriendInfos.Count; i++)
		{
			if(mFriendInfos[i].PlayerId == id)
			{
				// ReqDelFriend looks the id up in mFriendInfos, so it must run before RemoveAt; in
				// the reverse order it would find nothing and show the not-a-friend dialog.
				ReqDelFriend(id);
				mFriendInfos.RemoveAt(i);
				break;
			}
			
		}
		if (mUI != null)
		{
			mUI.UpdateUI();
		}
		if (mMainUI != null)
		{
			mMainUI.UpdateUI();
		}
	}

	//删除好友
	void ReqDelFriend(int id)
	{
		// Sends nothing when the id is not a current friend.
		FriendInfo info = FindInList(id);		
		
		if (info == null)
		{
			GameManager.sGameFunctionMgr.Show("不存在这个好友", MessageBox.DialogType.OK);
			return;
		}

		//申请删除好友
		MSG_CLIENT2CENTER_DEL_FRIEDND retMsg;
		
		retMsg.mAccId = Net.msInstance.GetAccID();
		retMsg.mId = (uint)MessageIDs.MSG_CLIENT2CENTER_DEL_FRIEDND;
		retMsg.mPlayerID = id;
		int len = 0;
		byte[] buffer = NetWork.StructConvert.StructToBytes(retMsg, out len);
		Net.msInstance.SendMessage(buffer, len);
	}

	/// <summary>
	/// Linear search by PlayerId; returns the stored object itself, or null.
	/// </summary>
	public FriendInfo FindInList(int nFindID)
	{
		for (int i = 0; i < mFriendInfos.Count; i++)
		{
			if (mFriendInfos[i].PlayerId == nFindID)
			{
				return mFriendInfos[i];
			}
		}
		
		return null;
	}

	//发邮件
	public void SendMail(uint id, string title, string content)
	{

		MSG_CLIENT2CENTER_SEND_MAIL retMsg;
		
		retMsg.mId = (uint)MessageIDs.MSG_CLIENT2CENTER_SEND_MAIL; 
		retMsg.mAccId = Net.msInstance.GetAccID();
		retMsg.mPlayerID = id;
		retMsg.m_Title = title;
		retMsg.m_Content = content;
		
		// Like the friend reply, this struct is turned into bytes by its own ToBytes, and the sent
		// length is that array's length.
		byte[] buffer = retMsg.ToBytes();
		Net.msInstance.SendMessage(buffer, buffer.Length);
	}

	//查看邮件
	public void ViewMessage(uint id)
	{
		for (int i = 0; i < mMsgInfos.Count; i++)
		{
			if (mMsgInfos[i].mailId == id)
			{
				// Mail already read returns at once, sending nothing and skipping the redraw, so
				// only the first view of unread mail notifies the server.
				if(mMsgInfos[i].mIsread == 1)
				{
					return;
				}
				mMsgInfos[i].mIsread = 1;
				
				//通知服务器查看邮件id
				MSG_CLIENT2CENTER_ViewMAIL retMsg;
				
				retMsg.mAccId = Net.msInstance.GetAccID();
				retMsg.mId = (uint)MessageIDs.MSG_CLIENT2CENTER_VIEW_MAIL;
				retMsg.mMailID = id;
				int len = 0;
				byte[] buffer = NetWork.StructConvert.StructToBytes(retMsg, out len);
				Net.msInstance.SendMessage(buffer, len);
				break;
			}	
		}


		if (mUI != null)
		{
			mUI.UpdateUI();
		}
		if (mMainUI != null)
		{
			mMainUI.UpdateUI();
		}
	}

	//删除邮件
	public void DelMessage(uint id)
	{
		for (int i = 0; i < mMsgInfos.Count; i++) 
		{
			if (id == mMsgInfos[i].mailId) 
			{
				// Unlike DelFriend, the local entry is removed first, because ReqDelMail needs
				// only the id.
				mMsgInfos.RemoveAt(i);

				//通知服务器删除这个邮件
				ReqDelMail(id);
				break;
			}
		}
		if (mUI != null)
		{
			mUI.UpdateUI();
		}
		if (mMainUI != null)
		{
			mMainUI.UpdateUI();
		}
	}

	//删除邮件
	void ReqDelMail(uint id)
	{
		
		MSG_CLIENT2CENTER_DEL_MAIL retMsg;
		
		retMsg.mAccId = Net.msInstance.GetAccID();
		retMsg.mId = (uint)MessageIDs.MSG_CLIENT2CENTER_DEL_MAIL;
		retMsg.mMailID = id;
		int len = 0;
		byte[] buffer = NetWork.StructConvert.StructToBytes(retMsg, out len);
		Net.msInstance.SendMessage(buffer, len);
	}
	public List<FriendInfo> GetFriendInfos()
	{
		return mFriendInfos;
	}

	public List<AddFriendInfo> GetAddFrienInfos()
	{
		return mAddFriendInfos;
	}
	
	public List<MessageInfo> GetMsgInfos()
	{
		return mMsgInfos;
	}

	public bool GetIsAllRead()
	{
		// Only mIsread 0 counts as unread; an empty list gives true.
		for (int i = 0; i < mMsgInfos.Count; i++)
		{
			if (mMsgInfos[i].mIsread == 0)
			{
				return false;
			}	
		}
		return true;
	}
}
