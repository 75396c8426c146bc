// The rooms part of the server stand-in, up to the table: the room list and its player counts,
// entering a room and a table in it, personal tables, matches, and the relief money. What happens at
// a table is in Table.cs, which takes a player over through SeatAtTable and sends ENTER_TABLE.
// Settings: relief=2000 (relief money, 0 for none), closed=103,104 (rooms not open yet),
// match=open|wait|started|closed, matchtime=3600 (seconds from entering a match table to its result).
using System;
using System.Collections.Generic;
using System.Threading;

public partial class GameServer
{
	public partial class Account
	{
		/// <summary>The room entered (101..106), its small room and the table given; 0 for none.</summary>
		public uint mRoomId;
		public uint mSmallRoomId;
		public uint mTableId;
		public int mReliefDay;
		public uint mReliefTimes;
		public bool mMatchApplied;
		/// <summary>The match fee is taken once per sign-up, at the first entry to the match table.</summary>
		public bool mMatchPaid;
		public uint mMatchHands;
		public uint mMatchScore;
		public DateTime mMatchEnd;
		public Timer mMatchTimer;
	}

	/// <summary>A small room: one row of ROOM_INFO.</summary>
	public class SmallRoom
	{
		public uint mRoomId, mGameType, mId, mLevel, mBase, mCharge, mMin, mMax;
	}

	/// <summary>A table handed out: its small room, and for a personal table its password.</summary>
	public class RoomTable
	{
		public uint mId, mRoomId, mSmallRoomId, mGameType, mBase;
		public string mPassword;
	}

	public const uint MatchRoomId = 16, QuickMatchRoomId = 19, PersonalRoomId = 20;
	public const uint MatchFee = 1000, MatchHands = 10, MatchStart = 20, MatchEnd = 21;
	public readonly List<SmallRoom> mSmallRooms = new List<SmallRoom>();
	public readonly Dictionary<uint, RoomTable> mRoomTables = new Dictionary<uint, RoomTable>();
	private uint mNextTableId = 1001;

	partial void SeatAtTable(Account account, RoomTable room);

	partial void InitRooms()
	{
		// Rooms 101..104 (三精, 五精, 单别杠, 双别杠 = game types 0..3): small room id = slot + (room-101)*4,
		// as RoomData.ReqEnterTable counts it.
		uint[] bases = { 100, 500, 1000 };
		uint[] mins = { 1000, 10000, 50000 };
		uint[] maxes = { 50000, 500000, uint.MaxValue };
		for (uint room = 101; room <= 104; ++room)
		{
			for (uint slot = 0; slot < 3; ++slot)
			{
				mSmallRooms.Add(new SmallRoom { mRoomId = room, mGameType = room - 101, mId = slot + (room - 101) * 4, mLevel = slot,
					mBase = bases[slot], mCharge = bases[slot] / 10, mMin = mins[slot], mMax = maxes[slot] });
			}
		}
		mSmallRooms.Add(new SmallRoom { mRoomId = 105, mId = MatchRoomId, mBase = 10, mMax = uint.MaxValue });
		mSmallRooms.Add(new SmallRoom { mRoomId = 105, mId = QuickMatchRoomId, mBase = 10, mMax = uint.MaxValue });
		mSmallRooms.Add(new SmallRoom { mRoomId = 106, mId = PersonalRoomId, mMax = uint.MaxValue });

		mLobbyHooks.Add(session => SendRoomInfo(session.mAccount));
		mLoginHooks.Add(session =>
		{
			SendMatchs(session.mAccount);
			GiveRelief(session.mAccount);
		});
		mLeaveHooks.Add(session => LeaveRoomTable(session.mAccount));
		On(MSG_ENUM.CLIENT2CENTER_REQ_ENTER_ROOM, OnEnterRoom);
		On(MSG_ENUM.CLIENT2GAME_REQ_ENTER_TABLE, OnEnterTable);
		On(MSG_ENUM.CLIENT2CENTER_REQPERSONALROOM, (session, data) => SendPersonalTables(session.mAccount));
		On(MSG_ENUM.CLIENT2GAME_REQ_CREATE_PERSONALTABLE, OnCreatePersonalTable);
		On(MSG_ENUM.CLIENT2GAME_REQ_ENTER_PERSONALTABLE, OnEnterPersonalTable);
		On(MSG_ENUM.CLIENT2CENTER_REQAPPLYMATCH, OnApplyMatch);
	}

	/// <summary>A message to the account with the fields written, ready for Send.</summary>
	private static ByteWriteStream RoomMsg(object id, Account account, Action<ByteWriteStream> fields)
	{
		ByteWriteStream w = Msg(id, account.mInfo.dwAccID);
		fields(w);
		return w;
	}

	public SmallRoom FindSmallRoom(uint id)
	{
		return mSmallRooms.Find(r => r.mId == id);
	}

	/// <summary>The online players seated at a table.</summary>
	public List<Account> AtTable(uint tableId)
	{
		List<Account> list = new List<Account>();
		foreach (Account a in mAccounts.Values)
		{
			if (a.mSession != null && a.mTableId == tableId) list.Add(a);
		}
		return list;
	}

	/// <summary>The online players at the tables of a small room.</summary>
	private uint NumPlayers(uint smallRoomId)
	{
		uint n = 0;
		foreach (Account a in mAccounts.Values)
		{
			if (a.mSession != null && a.mTableId != 0 && a.mSmallRoomId == smallRoomId) ++n;
		}
		return n;
	}

	private void SendRoomInfo(Account account)
	{
		ByteWriteStream w = Msg(MSG_ENUM.CENTER2CLIENT_ROOM_INFO, account.mInfo.dwAccID);
		w.Write(6u);
		for (uint room = 101; room <= 106; ++room)
		{
			List<SmallRoom> list = mSmallRooms.FindAll(r => r.mRoomId == room);
			w.Write(room);
			w.Write((uint)list.Count);
			foreach (SmallRoom r in list)
			{
				foreach (uint v in new uint[] { r.mGameType, r.mId, r.mLevel, r.mBase, r.mCharge, r.mMin, r.mMax, NumPlayers(r.mId) }) w.Write(v);
			}
		}
		Send(account, w);
	}

	/// <summary>GAME2CLIENT_UPDATE_NUM_PLAYER for one room, to everyone online.</summary>
	public void SendNumPlayers(uint room)
	{
		List<SmallRoom> list = mSmallRooms.FindAll(r => r.mRoomId == room);
		ByteWriteStream w = Msg(MSG_ENUM.GAME2CLIENT_UPDATE_NUM_PLAYER, 0);
		w.Write(room);
		w.Write((uint)list.Count);
		foreach (SmallRoom r in list)
		{
			w.Write(r.mId);
			w.Write(NumPlayers(r.mId));
		}
		Broadcast(w);
	}

	private void SendResult(Account account, MSG_ENUM id, uint result)
	{
		Send(account, RoomMsg(id, account, w => w.Write(result)));
	}

	/// <summary>Relief money (at most 4 times a day) when the money is below the lowest room's minimum.</summary>
	public void GiveRelief(Account account)
	{
		uint lowest = uint.MaxValue;
		foreach (SmallRoom r in mSmallRooms) if (r.mRoomId <= 104) lowest = Math.Min(lowest, r.mMin);
		uint relief = uint.Parse(Setting("relief", "2000"));
		int today = DateTime.Now.DayOfYear;
		if (account.mReliefDay != today)
		{
			account.mReliefDay = today;
			account.mReliefTimes = 0;
		}
		if (account.mInfo.dwGameMoney >= lowest || relief == 0 || account.mReliefTimes >= 4) return;
		account.mReliefTimes++;
		account.mInfo.dwGameMoney += relief;
		SendPlayerData(account, PlayerDataEnum.PD_MONEY, account.mInfo.dwGameMoney);
		Send(account, RoomMsg(MSG_ENUM.CENTER2CLIENT_SEND_MONEY, account, w => { w.Write(account.mReliefTimes); w.Write(relief); }));
	}

	private void OnEnterRoom(Session session, byte[] data)
	{
		Account account = session.mAccount;
		uint room = ReadUInt(Read(data));
		bool open = room >= 101 && room <= 106 && Array.IndexOf(Setting("closed", "").Split(','), room.ToString()) < 0;
		SendResult(account, MSG_ENUM.CENTER2CLIENT_ENTER_ROOM_RESULT, open ? 0u : 1u);
		if (!open) return;
		account.mRoomId = room;
		if (room == 105) SendMatchs(account);
		if (room == 106) SendPersonalTables(account);
		GiveRelief(account);
	}

	private void OnEnterTable(Session session, byte[] data)
	{
		Account account = session.mAccount;
		uint id = ReadUInt(Read(data));
		SmallRoom r = FindSmallRoom(id);
		uint money = account.mInfo.dwGameMoney;
		uint error = r == null || r.mRoomId == 106 ? 5u : money < r.mMin ? 3u : money > r.mMax ? 4u : 0u;
		if (error == 0 && id == MatchRoomId)
		{
			string state = Setting("match", "open");
			error = state == "closed" ? 1001u : state == "wait" ? 1000u : !account.mMatchApplied ? 1002u : !account.mMatchPaid && money < MatchFee ? 3u : 0u;
		}
		if (error != 0)
		{
			SendResult(account, MSG_ENUM.GAME2CLIENT_TABLE_ERROR, error);
			return;
		}
		RoomTable table = null;
		foreach (RoomTable t in mRoomTables.Values)
		{
			if (t.mSmallRoomId == id && AtTable(t.mId).FindAll(a => a != account).Count < 3) table = t;
		}
		if (table == null)
		{
			table = new RoomTable { mId = mNextTableId++, mRoomId = r.mRoomId, mSmallRoomId = id, mGameType = r.mGameType, mBase = r.mBase };
			mRoomTables[table.mId] = table;
		}
		if (r.mRoomId == 105)
		{
			StartMatch(account, id);
		}
		GiveSeat(account, table);
	}

	/// <summary>Hands the player over to the table (which sends ENTER_TABLE) and counts him in its small room.</summary>
	private void GiveSeat(Account account, RoomTable table)
	{
		SeatAtTable(account, table);
		account.mRoomId = table.mRoomId;
		account.mSmallRoomId = table.mSmallRoomId;
		account.mTableId = table.mId;
		SendNumPlayers(table.mRoomId);
	}

	/// <summary>
	/// The player is out of his room and its table (a leave, a kick, a drop; the client is back in the
	/// hall, RoomData.SetUI): the counts go without him, and a personal table left empty leaves the list.
	/// </summary>
	public void LeaveRoomTable(Account account)
	{
		RoomTable table;
		if (account == null) return;
		account.mRoomId = 0;
		if (!mRoomTables.TryGetValue(account.mTableId, out table)) return;
		account.mSmallRoomId = 0;
		account.mTableId = 0;
		if (table.mRoomId == 106 && AtTable(table.mId).Count == 0) mRoomTables.Remove(table.mId);
		SendNumPlayers(table.mRoomId);
	}

	/// <summary>LEAVE_ROOM_RESULT 0: the player is out of the room and its table, back to the lobby.</summary>
	public void LeaveRoom(Account account)
	{
		LeaveRoomTable(account);
		SendResult(account, MSG_ENUM.CENTER2CLIENT_LEAVE_ROOM_RESULT, 0);
	}

	private List<RoomTable> PersonalTables()
	{
		return new List<RoomTable>(mRoomTables.Values).FindAll(t => t.mRoomId == 106 && AtTable(t.mId).Count > 0 && AtTable(t.mId).Count < 3);
	}

	private void SendPersonalTables(Account account)
	{
		List<RoomTable> list = PersonalTables();
		ByteWriteStream w = Msg(MSG_ENUM.GAME2CLIENT_UPDATE_PERSONAL_TABLES, account.mInfo.dwAccID);
		w.Write((uint)list.Count);
		foreach (RoomTable t in list)
		{
			foreach (uint v in new uint[] { t.mId, t.mGameType, t.mBase, t.mPassword != "" ? 1u : 0u, (uint)AtTable(t.mId).Count }) w.Write(v);
		}
		Send(account, w);
	}

	/// <summary>A personal table needs 50 bases, the balance quick start aims at; types 0, 1 and 3 as the list shows them.</summary>
	private void OnCreatePersonalTable(Session session, byte[] data)
	{
		Account account = session.mAccount;
		ByteReadStream rs = Read(data);
		uint type = ReadUInt(rs);
		uint baseMoney = ReadUInt(rs);
		string password = ReadString(rs);
		uint error = account.mRoomId != 106 ? 14u : (type != 0 && type != 1 && type != 3) || baseMoney == 0 ? 16u
			: account.mInfo.dwGameMoney < (ulong)baseMoney * 50 ? 17u : 0u;
		if (error != 0)
		{
			SendResult(account, MSG_ENUM.GAME2CLIENT_TABLE_ERROR, error);
			return;
		}
		RoomTable table = new RoomTable { mId = mNextTableId++, mRoomId = 106, mSmallRoomId = PersonalRoomId, mGameType = type, mBase = baseMoney, mPassword = password };
		mRoomTables[table.mId] = table;
		GiveSeat(account, table);
	}

	private void OnEnterPersonalTable(Session session, byte[] data)
	{
		Account account = session.mAccount;
		ByteReadStream rs = Read(data);
		uint id = ReadUInt(rs);
		string password = ReadString(rs);
		RoomTable table = PersonalTables().Find(t => t.mId == id);
		uint error = account.mRoomId != 106 ? 19u : table == null ? 22u : table.mPassword != password ? 21u
			: account.mInfo.dwGameMoney < (ulong)table.mBase * 50 ? 3u : 0u;
		if (error != 0)
		{
			SendResult(account, MSG_ENUM.GAME2CLIENT_TABLE_ERROR, error);
			return;
		}
		GiveSeat(account, table);
	}

	/// <summary>
	/// The one match (small room 16): its state from the setting match=open|wait|started|closed, the
	/// account's sign-up, score and time left, and the three best scores of those signed up.
	/// </summary>
	public void SendMatchs(Account account)
	{
		List<Account> players = new List<Account>(mAccounts.Values).FindAll(a => a.mMatchApplied);
		players.Sort((a, b) => b.mMatchScore.CompareTo(a.mMatchScore));
		string state = Setting("match", "open");
		uint matchTime = uint.Parse(Setting("matchtime", "3600"));
		uint rest = account.mMatchTimer != null ? (uint)Math.Max(0, (account.mMatchEnd - DateTime.Now).TotalSeconds) : matchTime;
		ByteWriteStream w = Msg(MSG_ENUM.GAME2CLIENT_UPDATE_MATCHS, account.mInfo.dwAccID);
		w.Write(1u);
		foreach (uint v in new uint[] { MatchRoomId, 0, state == "open" || state == "started" ? 1u : 0u, account.mMatchApplied ? 1u : 0u,
			account.mMatchScore, MatchHands, account.mMatchHands, MatchStart, MatchEnd, rest, 3, MatchFee })
		{
			w.Write(v);
		}
		for (int i = 0; i < 3; ++i) w.Write(i < players.Count ? players[i].mInfo.strNicName : "");
		foreach (uint v in new uint[] { 100, 50, 30, 10, 5 }) w.Write(v);
		Send(account, w);
	}

	/// <summary>
	/// Isapply 1 signs up (a new count of hands and score, the fee due again, and the sign-up on every
	/// player's match ticker), 0 withdraws; a change of the sign-up sends the match list first, so the
	/// refresh on APPLYMATCHRES shows it; answered with APPLYMATCHRES.
	/// </summary>
	private void OnApplyMatch(Session session, byte[] data)
	{
		Account account = session.mAccount;
		ByteReadStream rs = Read(data);
		uint id = ReadUInt(rs);
		uint apply = ReadUInt(rs);
		string state = Setting("match", "open");
		uint result;
		if (apply == 0)
		{
			result = account.mMatchApplied ? 6u : 7u;
		}
		else
		{
			result = id != MatchRoomId ? 2u : state == "closed" ? 3u : state == "started" ? 1u : account.mMatchApplied ? 4u : 0u;
		}
		if (result == 0)
		{
			account.mMatchHands = account.mMatchScore = 0;
			account.mMatchPaid = false;
		}
		if (result == 0 || result == 6)
		{
			account.mMatchApplied = result == 0;
			SendMatchs(account);
		}
		SendResult(account, MSG_ENUM.CENTER2CLIENT_APPLYMATCHRES, result);
		if (result == 0) AnnounceMatch(account.mInfo.strNicName + "报名参加了" + MatchStart + "~" + MatchEnd + "点比赛");
	}

	/// <summary>
	/// At a match table: the fee is taken for the match (not the quick match) once per sign-up, and
	/// when the match time (setting matchtime, seconds) is over the result is sent and the sign-up ends.
	/// </summary>
	private void StartMatch(Account account, uint id)
	{
		if (id == MatchRoomId && !account.mMatchPaid)
		{
			account.mMatchPaid = true;
			account.mInfo.dwGameMoney -= MatchFee;
			SendPlayerData(account, PlayerDataEnum.PD_MONEY, account.mInfo.dwGameMoney);
		}
		uint seconds = uint.Parse(Setting("matchtime", "3600"));
		account.mMatchEnd = DateTime.Now.AddSeconds(seconds);
		if (account.mMatchTimer != null) account.mMatchTimer.Dispose();
		account.mMatchTimer = new Timer(_ =>
		{
			lock (mLock)
			{
				account.mMatchTimer = null;
				if (id == MatchRoomId)
				{
					account.mMatchApplied = false;
					Send(account, RoomMsg(MSG_ENUM.CENTER2CLIENT_MATCHRESULT, account, w =>
					{
						w.Write(account.mMatchHands);
						w.Write(MatchHands);
						w.Write(account.mMatchScore);
					}));
				}
				else
				{
					Send(account, RoomMsg(MSG_ENUM.CENTER2CLIENT_QUIKEMATCHRESULT, account, w => w.Write("，您完成" + account.mMatchHands + "局")));
				}
			}
		}, null, seconds * 1000L, Timeout.Infinite);
	}
}
