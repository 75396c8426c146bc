// The lobby part of the server stand-in: name, sex and head changes, the clock, phone binding and
// password reset by a code the stand-in "texts" to its console, invite cards, feedback, the device
// id and the spring dialog switch (setting spring=on).
using System;
using System.Collections.Generic;
using NetWork;

public partial class GameServer
{
	public partial class Account
	{
		public string mPhone;
		public bool mCardUsed;
	}

	/// <summary>A code sent to a phone: what it is for (0 bind, 1 unbind, 2 reset) and its digits.</summary>
	private class PhoneCode
	{
		public uint mPurpose;
		public uint mCode;
	}

	/// <summary>An invite card of the stand-in's own data and the coins it gives.</summary>
	private class InviteCard
	{
		public string mPassword;
		public uint mReward;
		public bool mUsed;
	}

	private readonly Dictionary<string, PhoneCode> mPhoneCodes = new Dictionary<string, PhoneCode>();
	private readonly Dictionary<string, InviteCard> mCards = new Dictionary<string, InviteCard>
	{
		{ "C1001", new InviteCard { mPassword = "1111", mReward = 5000 } },
		{ "C1002", new InviteCard { mPassword = "2222", mReward = 10000 } },
		{ "C1003", new InviteCard { mPassword = "3333", mReward = 20000 } },
	};

	partial void InitLobby()
	{
		On(MSG_ENUM.CLIENT2CENTER_MODIFY_NAME, (session, data) =>
		{
			if (session.mAccount != null) session.mAccount.mInfo.strNicName = ReadString(Read(data));
		});
		On(MSG_ENUM.CLIENT2CENTER_MODIFY_SEX, (session, data) =>
		{
			// The request carries no sex: a change is always to the other one.
			if (session.mAccount != null) session.mAccount.mInfo.dwSex = 1 - session.mAccount.mInfo.dwSex;
		});
		On(MSG_ENUM.CLIENT2CENTER_MODIFY_HEAD, (session, data) =>
		{
			if (session.mAccount != null) session.mAccount.mInfo.dwHeadIndex = ReadUInt(Read(data));
		});
		On(MSG_ENUM.CENTER2CLIENT_GETTIME, (session, data) =>
		{
			string now = DateTime.UtcNow.AddHours(8).ToString("yyyy-MM-dd HH:mm:ss");
			session.Send(Msg(MSG_ENUM.CENTER2CLIENT_GETTIME, AccId(session)).Apply(w => w.Write(now)));
		});
		On(MSG_ENUM.CLIENT2CENTER_REQBOUND, OnRequestCode);
		On(MSG_ENUM.CENTER2CLIENT_BOUNDRESLT, OnBindCode);
		On(MSG_ENUM.CLIENT2CENTER_UPDATEPASSROD, OnResetPassword);
		On(MSG_ENUM.CLIENT2CENTER_COMMIT_INVITECODE, OnInviteCard);
		On(MSG_ENUM.CLIENT2CENTER_FADEBACK, (session, data) =>
		{
			ByteReadStream rs = Read(data);
			string title = ReadString(rs);
			Console.WriteLine("feedback from " + AccId(session) + " (" + title + "): " + ReadString(rs));
		});
		On(MSG_ENUM.CLIENT2CENTER_DEVIdentifier, (session, data) =>
		{
			Console.WriteLine("device id of " + AccId(session) + ": " + ReadString(Read(data)));
		});
		mLobbyHooks.Add(session =>
		{
			if (Setting("spring", "off") == "on")
			{
				session.Send(Msg(MSG_ENUM.CENTER2CLIENT_SpringMessage, AccId(session)).Apply(w => w.Write("on")));
			}
		});
	}

	private static uint AccId(Session session)
	{
		return session.mAccount != null ? session.mAccount.mInfo.dwAccID : 0;
	}

	/// <summary>The account whose bound phone this is, or null.</summary>
	private Account ByPhone(string phone)
	{
		foreach (Account account in mAccounts.Values)
		{
			if (account.mPhone == phone) return account;
		}
		return null;
	}

	private void SendBoundResult(Session session, string phone, uint result)
	{
		session.Send(Msg(MSG_ENUM.CENTER2CLIENT_BOUNDRESLT, AccId(session)).Apply(w => { w.Write(phone); w.Write(result); w.Write(0u); }));
	}

	public void SendPlayerData(Account account, PlayerDataEnum type, uint value)
	{
		ByteWriteStream ws = Msg(MSG_ENUM.CENTER2CLIENT_SET_PLAYERDATANUM, account.mInfo.dwAccID);
		ws.Write((uint)type);
		ws.Write(value);
		Send(account, ws);
	}

	/// <summary>A code for binding (0), unbinding (1) or a password reset (2), if the phone fits that.</summary>
	private void OnRequestCode(Session session, byte[] data)
	{
		ByteReadStream rs = Read(data);
		string phone = ReadString(rs);
		uint purpose = ReadUInt(rs);
		Account account = session.mAccount;
		Account owner = ByPhone(phone);
		uint refused = 0;
		if (purpose == 0 && owner != null) refused = PhoneBoundResult.PBR_PHONEREBOUND;
		if (purpose == 1 && (account == null || account.mPhone != phone)) refused = PhoneBoundResult.PBR_UNLAPHONENOTMATCH;
		if (purpose == 2 && (owner == null || account != null && account != owner)) refused = PhoneBoundResult.PBR_UPDAPHONENOTMATCH;
		if (refused != 0)
		{
			SendBoundResult(session, phone, refused);
			return;
		}
		PhoneCode code = new PhoneCode { mPurpose = purpose, mCode = (uint)mRandom.Next(100000, 999999) };
		mPhoneCodes[phone] = code;
		Console.WriteLine("SMS to " + phone + ": your code is " + code.mCode);
		SendBoundResult(session, phone, 0);
	}

	/// <summary>Takes the code sent to the phone for this purpose: true when it is the one given.</summary>
	private bool TakeCode(string phone, uint purpose, uint given)
	{
		PhoneCode code;
		if (!mPhoneCodes.TryGetValue(phone, out code) || code.mPurpose != purpose || code.mCode != given) return false;
		mPhoneCodes.Remove(phone);
		return true;
	}

	private void OnBindCode(Session session, byte[] data)
	{
		ByteReadStream rs = Read(data);
		string phone = ReadString(rs);
		uint purpose = ReadUInt(rs);
		uint given = ReadUInt(rs);
		Account account = session.mAccount;
		bool bind = purpose == 0;
		if (account == null || !TakeCode(phone, purpose, given))
		{
			SendBoundResult(session, phone, bind ? PhoneBoundResult.PBR_BOUNDPHONEFAILED : PhoneBoundResult.PBR_UNLABOUNDPHONEFAILED);
			return;
		}
		account.mPhone = bind ? phone : null;
		account.mInfo.dwIsBound = bind ? 1u : 0u;
		SendPlayerData(account, PlayerDataEnum.PD_BOUND, account.mInfo.dwIsBound);
		SendBoundResult(session, phone, bind ? PhoneBoundResult.PBR_BOUNDPHONESUCC : PhoneBoundResult.PBR_UNLABOUNDPHONESUCC);
	}

	private void OnResetPassword(Session session, byte[] data)
	{
		ByteReadStream rs = Read(data);
		string phone = ReadString(rs);
		uint given = ReadUInt(rs);
		string password = ReadString(rs);
		Account owner = ByPhone(phone);
		bool ok = owner != null && TakeCode(phone, 2, given);
		if (ok) owner.mPassword = password;
		session.Send(Msg(MSG_ENUM.CENTER2CLIENT_UPDATEPASSWORDRES, AccId(session)).Apply(w =>
		{
			w.Write(phone);
			w.Write(ok ? 0u : 1u);
			w.Write(ok ? owner.mName : string.Empty);
			w.Write(ok ? password : string.Empty);
		}));
	}

	private void OnInviteCard(Session session, byte[] data)
	{
		ByteReadStream rs = Read(data);
		string code = ReadString(rs);
		string password = ReadString(rs);
		Account account = session.mAccount;
		if (account == null) return;
		InviteCard card;
		uint result = COMMIT_INVITECODE_RESULT.CIR_SUC;
		if (!mCards.TryGetValue(code, out card) || card.mPassword != password) result = COMMIT_INVITECODE_RESULT.CIR_CODENOTEXIST;
		else if (card.mUsed) result = COMMIT_INVITECODE_RESULT.CIR_CODEALREADYUSED;
		else if (account.mCardUsed) result = COMMIT_INVITECODE_RESULT.CIR_OUTOFNUMBER;
		if (result == COMMIT_INVITECODE_RESULT.CIR_SUC)
		{
			card.mUsed = true;
			account.mCardUsed = true;
			account.mInfo.dwGameMoney += card.mReward;
			SendPlayerData(account, PlayerDataEnum.PD_MONEY, account.mInfo.dwGameMoney);
		}
		session.Send(Msg(MSG_ENUM.CENTER2CLIENT_COMMITCARDRESULT, account.mInfo.dwAccID).Apply(w => w.Write(result)));
	}
}
