// The friends part of the server stand-in: friends, friend requests, mail, the broadcast line and the
// match ticker. Per account the ids of its friends and of the players asking to be its friend, and
// its mails. All three are synced at login; a request or a mail reaches its player at once when they
// are online, or with the next login's sync.
using System;
using System.Collections.Generic;

public partial class GameServer
{
	public partial class Account
	{
		public List<uint> mFriends = new List<uint>();
		public List<uint> mFriendRequests = new List<uint>();
		public List<MessageInfo> mMails = new List<MessageInfo>();
	}

	private uint mNextMailId = 1;

	partial void InitFriends()
	{
		On(MSG_ENUM.CLIENT2CENTER_ADD_FRIEND, OnAddFriend);
		On(MSG_ENUM.CLIENT2CENTER_REQ_ADDFRIEND, OnAnswerFriend);
		On(MSG_ENUM.CLIENT2CENTER_DEL_FRIEDND, OnDelFriend);
		On(MSG_ENUM.CLIENT2CENTER_SEND_MAIL, OnSendMail);
		On(MSG_ENUM.CLIENT2CENTER_View_MAIL, (session, data) => OnMail(session, data, false));
		On(MSG_ENUM.CLIENT2CENTER_DEL_MAIL, (session, data) => OnMail(session, data, true));
		On(MSG_ENUM.CLIENT2CENTER_CHAT, OnChat);
		mLoginHooks.Add(SyncFriendsAndMails);
	}

	/// <summary>Shows a match message on every player's ticker; the match sign-up (Rooms.cs OnApplyMatch) calls it after its own reply.</summary>
	public void AnnounceMatch(string text)
	{
		ByteWriteStream ws = Msg(MSG_ENUM.CENTER2CLIENT_MATCHMESSAGE, 0);
		ws.Write(text);
		Broadcast(ws);
	}

	private void SyncFriendsAndMails(Session session)
	{
		Account account = session.mAccount;
		uint id = account.mInfo.dwAccID;
		account.mFriends.RemoveAll(f => !mAccountsById.ContainsKey(f));
		ByteWriteStream ws = Msg(MSG_ENUM.CENTER2CLIENT_SYNC_FRIENDS, id);
		ws.Write((uint)account.mFriends.Count);
		foreach (uint f in account.mFriends) WritePlayer(ws, mAccountsById[f].mInfo);
		Send(account, ws);
		ws = Msg(MSG_ENUM.CENTER2CLIENT_SYNC_ADDFRIENDS, id);
		ws.Write((uint)account.mFriendRequests.Count);
		foreach (uint f in account.mFriendRequests)
		{
			WritePlayer(ws, mAccountsById[f].mInfo);
			ws.Write(1);
		}
		Send(account, ws);
		ws = Msg(MSG_ENUM.CENTER2CLIENT_SYNC_MAILS, id);
		ws.Write((uint)account.mMails.Count);
		foreach (MessageInfo mail in account.mMails) WriteMail(ws, mail);
		Send(account, ws);
	}

	/// <summary>The win ratio in whole percent: the wins of all hands played.</summary>
	private static int WinRatio(PlayerInfoData p)
	{
		uint games = p.dwWinNum + p.dwLostNum + p.dwNoLostNum;
		return games > 0 ? (int)Math.Round(p.dwWinNum * 100.0 / games) : 0;
	}

	/// <summary>A player's entry as FriendInfo/AddFriendInfo carry it: id, name, sex, title, win ratio, head.</summary>
	private static void WritePlayer(ByteWriteStream ws, PlayerInfoData p)
	{
		ws.Write((int)p.dwAccID);
		ws.Write(p.strNicName);
		ws.Write((int)p.dwSex);
		ws.Write((int)p.dwTitle);
		ws.Write(WinRatio(p));
		ws.Write((int)p.dwHeadIndex);
	}

	private static void WriteMail(ByteWriteStream ws, MessageInfo mail)
	{
		ws.Write(mail.mailId);
		ws.Write(mail.plyaerid);
		ws.Write(mail.playerName);
		ws.Write(mail.title);
		ws.Write(mail.content);
		ws.Write(mail.mIsread);
	}

	/// <summary>A request {mPlayerId}: queued with the other player, and sent to them when online.</summary>
	private void OnAddFriend(Session session, byte[] data)
	{
		Account asker = session.mAccount;
		Account other;
		uint id = ReadUInt(Read(data));
		if (asker == null || id == asker.mInfo.dwAccID || !mAccountsById.TryGetValue(id, out other)
			|| other.mFriends.Contains(asker.mInfo.dwAccID) || other.mFriendRequests.Contains(asker.mInfo.dwAccID))
		{
			return;
		}
		other.mFriendRequests.Add(asker.mInfo.dwAccID);
		SendFriendRequest(other, asker, 1);
	}

	/// <summary>CLIENT2CENTER_REQ_ADDFRIEND from the server: player from, with AddId 1 (a request) or 2 (accepted).</summary>
	private void SendFriendRequest(Account to, Account from, int addId)
	{
		ByteWriteStream ws = Msg(MSG_ENUM.CLIENT2CENTER_REQ_ADDFRIEND, to.mInfo.dwAccID);
		WritePlayer(ws, from.mInfo);
		ws.Write(addId);
		Send(to, ws);
	}

	/// <summary>The answer to a request: its asker's id with AddId 2 (accept: both become friends and the asker is told) or 3 (decline).</summary>
	private void OnAnswerFriend(Session session, byte[] data)
	{
		Account me = session.mAccount;
		MSG_CLIENT2CENTER_REQ_ADDFRIEND answer = new MSG_CLIENT2CENTER_REQ_ADDFRIEND();
		answer.FromBytes(data);
		uint askerId = (uint)answer.mAddFriendInfo.PlayerId;
		Account asker;
		if (me == null || !me.mFriendRequests.Remove(askerId) || answer.mAddFriendInfo.AddId != 2 || !mAccountsById.TryGetValue(askerId, out asker))
		{
			return;
		}
		if (!me.mFriends.Contains(askerId)) me.mFriends.Add(askerId);
		if (!asker.mFriends.Contains(me.mInfo.dwAccID)) asker.mFriends.Add(me.mInfo.dwAccID);
		asker.mFriendRequests.Remove(me.mInfo.dwAccID);
		SendFriendRequest(asker, me, 2);
	}

	/// <summary>{mPlayerID}: the two players are no longer friends (the other sees it at their next login).</summary>
	private void OnDelFriend(Session session, byte[] data)
	{
		Account me = session.mAccount;
		uint id = ReadUInt(Read(data));
		Account other;
		if (me == null) return;
		me.mFriends.Remove(id);
		if (mAccountsById.TryGetValue(id, out other)) other.mFriends.Remove(me.mInfo.dwAccID);
	}

	/// <summary>{mPlayerID, title, content}: a new unread mail in the other player's box, sent at once when online.</summary>
	private void OnSendMail(Session session, byte[] data)
	{
		Account me = session.mAccount;
		ByteReadStream rs = Read(data);
		uint id = ReadUInt(rs);
		string title = ReadString(rs);
		string content = ReadString(rs);
		Account other;
		if (me == null || !mAccountsById.TryGetValue(id, out other)) return;
		MessageInfo mail = new MessageInfo { mailId = mNextMailId++, plyaerid = me.mInfo.dwAccID, playerName = me.mInfo.strNicName, title = title, content = content };
		other.mMails.Add(mail);
		ByteWriteStream ws = Msg(MSG_ENUM.CENTER2CLIENT_ADD_MAIL, id);
		WriteMail(ws, mail);
		Send(other, ws);
	}

	/// <summary>{mMailID}: the mail is marked read, or deleted.</summary>
	private void OnMail(Session session, byte[] data, bool delete)
	{
		Account me = session.mAccount;
		uint id = ReadUInt(Read(data));
		if (me == null) return;
		MessageInfo mail = me.mMails.Find(m => m.mailId == id);
		if (mail == null) return;
		if (delete) me.mMails.Remove(mail);
		else mail.mIsread = 1;
	}

	/// <summary>{mContent}: the line goes to every player as the broadcast line, after the sender's name.</summary>
	private void OnChat(Session session, byte[] data)
	{
		Account me = session.mAccount;
		string text = ReadString(Read(data));
		if (me == null) return;
		ByteWriteStream ws = Msg(MSG_ENUM.CENTER2CLIENT_CHAT, 0);
		ws.Write(0u);
		ws.Write(me.mInfo.strNicName + ":" + text);
		Broadcast(ws);
	}
}
