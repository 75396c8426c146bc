// The table of the server stand-in: three seats, empty seats taken by plain bots once a player is
// ready, a deal of the table's deck (shuffled, or in the order of the setting deck=c,c,...: those
// cards first, the rest after them in ascending order; the dealer gets the first 26, the next seats
// 25 each, the draws follow), then the turns: the seat to play is asked for a tong, then a hu, then
// plays a card; on a discard the next two seats are asked in turn for a hu and a zhao, and the next
// seat draws. Each ask awaits one reply and counts as a pass after tablewait seconds (default 25,
// longer than the client panels' own 19.5 s); an out card not played in that time is played for the
// player. Seat numbers on the wire are the table's own (0..2); the client turns them relative to its
// own seat. It does not judge a hu or a meld: it applies what the client sends.
using System;
using System.Collections.Generic;
using System.Threading;

public partial class GameServer
{
	public partial class Account
	{
		internal Table mTable;
	}

	internal class Seat
	{
		public Account mAccount;							//null for a bot or a player who escaped
		public bool mBot;
		public uint mId;
		public string mName;
		public bool mReady;
		public bool mDouble;
		public bool mAuto;
		public int mMoney;									//what the last hand won or lost
		public int mLastDraw = -1;
		public List<int> mHand = new List<int>();
		public List<TongCard> mMelds = new List<TongCard>();

		public bool Plays
		{
			get { return mAccount != null && mAccount.mSession != null && !mAuto; }
		}
	}

	/// <summary>One step of a hand: a check or the out-card turn of a seat, or its draw.</summary>
	internal class Step
	{
		public int mSeat;
		public MSG_ENUM mKind;								//NOTIFY_CHECKTONG / _CHECKHU / _CHECKZHAO / _OUTCARD, or SENDCARD for a draw
		public uint mArg;
	}

	internal class Table
	{
		public RoomTable mRoom;
		public Seat[] mSeats = new Seat[3];
		public bool mPlaying;
		public DateTime mStart;
		public List<int> mDeck = new List<int>();
		public int mNext;
		public int mCurCard = -1;
		public int mCurSeat = -1;
		public List<Step> mSteps = new List<Step>();
		public Step mAwait;
		public int mAwaitGeneration;
		public TongCard mSwapDown;
	}

	private readonly List<Table> mTables = new List<Table>();
	private uint mNextBotId = 900001;

	partial void InitTable()
	{
		On(MSG_ENUM.CLIENT2GAME_REQ_LEAVE_TABLE, (session, data) => Kick(session.mAccount, 0));
		On(MSG_ENUM.CLIENT2GAME_REQ_SWITCH_TABLE, OnSwitchTable);
		On(MSG_ENUM.CLIENT2GAME_READY, OnReady);
		On(MSG_ENUM.CLIENT2GAME_CONTINUE, (session, data) => Reply(session, MSG_ENUM.CLIENT2GAME_CONTINUE, data));
		On(MSG_ENUM.CLIENTANDGAME_TONG, (session, data) => Reply(session, MSG_ENUM.CLIENTANDGAME_TONG, data));
		On(MSG_ENUM.CLIENT2GAME_REQ_HU, (session, data) => Reply(session, MSG_ENUM.CLIENT2GAME_REQ_HU, data));
		On(MSG_ENUM.CLIENT2GAME_REQ_OUTCARD, (session, data) => Reply(session, MSG_ENUM.CLIENT2GAME_REQ_OUTCARD, data));
		On(MSG_ENUM.CLIENT2GAME_REQ_AUTOCARD, OnAutoCard);
		On(MSG_ENUM.CLIENT2GAME_SEND_FIXEDCHAT, OnFixedChat);
		On(MSG_ENUM.CLIENT2GAME_SEND_TEXTCHAT, OnTextChat);
		On(MSG_ENUM.CLIENT2CENTER_REQSWAPTONG, OnReqSwapTong);
		On(MSG_ENUM.CLIENT2CENTER_SWAPTONG, OnSwapTong);
		mLeaveHooks.Add(session => LeaveTable(session.mAccount));
	}

	/// <summary>
	/// Seats the account at a table of that room table with a free seat, or at a new one, and tells
	/// him with GAME2CLIENT_ENTER_TABLE (his seat there), then who sits where.
	/// </summary>
	partial void SeatAtTable(Account account, RoomTable room)
	{
		SeatAt(account, room, null);
	}

	private void SeatAt(Account account, RoomTable room, Table not)
	{
		LeaveTable(account);
		Table table = mTables.Find(t => t != not && t.mRoom == room && !t.mPlaying && Array.Exists(t.mSeats, s => s == null));
		if (table == null)
		{
			table = new Table { mRoom = room };
			mTables.Add(table);
		}
		int seat = Array.IndexOf(table.mSeats, null);
		table.mSeats[seat] = new Seat { mAccount = account, mId = account.mInfo.dwAccID, mName = account.mInfo.strNicName };
		account.mTable = table;
		Send(account, Msg(MSG_ENUM.GAME2CLIENT_ENTER_TABLE, account.mInfo.dwAccID).Apply(w =>
		{
			w.Write((uint)seat);
			w.Write(room.mGameType);
			w.Write(room.mBase);
			w.Write(room.mId);
		}));
		for (int i = 0; i < 3; ++i)
		{
			Seat other = table.mSeats[i];
			if (other == null) continue;
			SendEnter(table, seat, i);
			if (i != seat)
			{
				SendEnter(table, i, seat);
				if (other.mReady) Send(account, Msg(MSG_ENUM.GAME2CLIENT_READY, other.mId).Apply(w => { w.Write(other.mId); w.Write(other.mDouble ? 1u : 0u); }));
			}
		}
	}

	/// <summary>Tells the player at seat `to` that the player at seat `from` sits at the table.</summary>
	private void SendEnter(Table table, int to, int from)
	{
		Seat s = table.mSeats[from];
		PlayerInfoData p = s.mAccount != null ? s.mAccount.mInfo : new PlayerInfoData();
		uint head = s.mAccount != null ? p.dwHeadIndex : (uint)from;
		ByteWriteStream w = Msg(MSG_ENUM.GAME2CLIENT_PLAYER_ENTER_TABLE, s.mId);
		w.Write(s.mId);
		w.Write((uint)from);
		w.Write(s.mName);
		w.Write(head);
		w.Write(p.dwSex);
		w.Write(p.dwTitle);
		w.Write(p.dwVipLevel);
		// In hundredths of a percent: the client divides it by 100 (Player.OnPlayerEnterTable).
		w.Write(WinRatio(p) * 100);
		Send(table.mSeats[to].mAccount, w);
	}

	private static void Send(Account account, byte[] data)
	{
		if (account != null && account.mSession != null) account.mSession.Send(data);
	}

	private void ToAll(Table table, byte[] data, Seat except)
	{
		foreach (Seat s in table.mSeats)
		{
			if (s != null && s != except && s.mAccount != null && s.mAccount.mSession != null) s.mAccount.mSession.Send(data);
		}
	}

	/// <summary>
	/// KICK_PLAYER takes the player off his table and out of its small room: reason 0 answers his
	/// leave, 1 and 2 follow a hand that left his money below or above the room's limits.
	/// </summary>
	private void Kick(Account account, uint reason)
	{
		if (account == null) return;
		Send(account, Msg(MSG_ENUM.GAME2CLIENT_KICK_PLAYER, account.mInfo.dwAccID).Apply(w => w.Write(reason)));
		LeaveTable(account);
		LeaveRoomTable(account);
	}

	/// <summary>A player who drops mid-hand is announced as escaped and his seat played as a bot's until the hand ends.</summary>
	private void LeaveTable(Account account)
	{
		Table table = account != null ? account.mTable : null;
		if (table == null) return;
		account.mTable = null;
		int i = Array.FindIndex(table.mSeats, s => s != null && s.mAccount == account);
		Seat seat = table.mSeats[i];
		if (table.mPlaying)
		{
			seat.mAccount = null;
			ToAll(table, Msg(MSG_ENUM.GAME2CLIENT_ESCAPE, seat.mId).Apply(w => w.Write(seat.mId)), null);
			if (table.mAwait != null && table.mAwait.mSeat == i) TimeOut(table, table.mAwaitGeneration);
		}
		else
		{
			table.mSeats[i] = null;
			ToAll(table, Msg(MSG_ENUM.GAME2CLIENT_PLAYER_LEAVE_TABLE, seat.mId).Apply(w => w.Write(seat.mId)), null);
		}
		if (!table.mPlaying && !Array.Exists(table.mSeats, s => s != null && s.mAccount != null)) mTables.Remove(table);
	}

	private void OnSwitchTable(Session session, byte[] data)
	{
		Table table = session.mAccount.mTable;
		if (table == null || table.mPlaying) return;
		SeatAt(session.mAccount, table.mRoom, table);
	}

	/// <summary>
	/// A ready with the double card uses one of the player's double cards, if he has one. The empty
	/// seats take bots, which are ready at once; all ready starts the hand.
	/// </summary>
	private void OnReady(Session session, byte[] data)
	{
		Table table = session.mAccount.mTable;
		if (table == null || table.mPlaying) return;
		Seat seat = Array.Find(table.mSeats, s => s != null && s.mAccount == session.mAccount);
		PlayerInfoData info = session.mAccount.mInfo;
		seat.mDouble = BitConverter.ToUInt32(data, 8) != 0 && info.dwNumDoublecard > 0;
		if (seat.mDouble) SendPlayerData(session.mAccount, PlayerDataEnum.PD_DOUBLECARD, --info.dwNumDoublecard);
		MarkReady(table, seat, null);
		for (int i = 0; i < 3; ++i)
		{
			if (table.mSeats[i] == null)
			{
				uint id = mNextBotId++;
				table.mSeats[i] = new Seat { mBot = true, mId = id, mName = "机器人" + (id % 1000) };
				for (int j = 0; j < 3; ++j)
				{
					if (j != i && table.mSeats[j] != null && table.mSeats[j].mAccount != null) SendEnter(table, j, i);
				}
			}
			if (table.mSeats[i].mAccount == null && !table.mSeats[i].mReady) MarkReady(table, table.mSeats[i], null);
		}
		if (Array.TrueForAll(table.mSeats, s => s.mReady)) Deal(table);
	}

	private void MarkReady(Table table, Seat seat, Seat except)
	{
		seat.mReady = true;
		ToAll(table, Msg(MSG_ENUM.GAME2CLIENT_READY, seat.mId).Apply(w => { w.Write(seat.mId); w.Write(seat.mDouble ? 1u : 0u); }), seat.mAccount != null ? seat : null);
	}

	private void Deal(Table table)
	{
		int count = table.mRoom.mGameType < 2 ? 110 : table.mRoom.mGameType == 2 ? 111 : 112;
		List<int> deck = new List<int>();
		string order = Setting("deck", "");
		foreach (string c in order.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			int card = int.Parse(c.Trim());
			if (card < count && !deck.Contains(card)) deck.Add(card);
		}
		List<int> rest = new List<int>();
		for (int c = 0; c < count; ++c)
		{
			if (!deck.Contains(c)) rest.Add(c);
		}
		if (order.Length == 0)
		{
			for (int i = rest.Count - 1; i > 0; --i)
			{
				int j = mRandom.Next(i + 1);
				int t = rest[i];
				rest[i] = rest[j];
				rest[j] = t;
			}
		}
		deck.AddRange(rest);
		table.mDeck = deck;
		table.mNext = 0;
		table.mPlaying = true;
		table.mStart = DateTime.Now;
		table.mCurCard = -1;
		table.mSteps.Clear();
		for (int i = 0; i < 3; ++i)
		{
			Seat s = table.mSeats[i];
			s.mHand = deck.GetRange(table.mNext, i == 0 ? 26 : 25);
			table.mNext += s.mHand.Count;
			s.mMelds.Clear();
			s.mLastDraw = -1;
			s.mAuto = false;
			ByteWriteStream w = Msg(MSG_ENUM.GAME2CLIENT_SENDCARDS, s.mId);
			w.Write((uint)i);
			w.Write((uint)s.mHand.Count);
			byte[] head = w.PitchData();
			byte[] message = new byte[head.Length + s.mHand.Count];
			Array.Copy(head, message, head.Length);
			for (int k = 0; k < s.mHand.Count; ++k) message[head.Length + k] = (byte)s.mHand[k];
			if (s.mAccount != null && s.mAccount.mSession != null) s.mAccount.mSession.Send(message);
		}
		for (int i = 0; i < 3; ++i)
		{
			Seat s = table.mSeats[i];
			ToAll(table, Msg(MSG_ENUM.GAME2CLIENT_PLAYER_SENDCARDS, s.mId).Apply(w => { w.Write(s.mId); w.Write((uint)s.mHand.Count); w.Write((uint)i); }), null);
		}
		OwnTurn(table, 0);
		Run(table);
	}

	private static void Add(Table table, int seat, MSG_ENUM kind, uint arg)
	{
		table.mSteps.Add(new Step { mSeat = seat, mKind = kind, mArg = arg });
	}

	private static void OwnTurn(Table table, int seat)
	{
		Add(table, seat, MSG_ENUM.GAME2CLIENT_NOTIFY_CHECKTONG, 0);
		Add(table, seat, MSG_ENUM.GAME2CLIENT_NOTIFY_CHECKHU, 1);
		Add(table, seat, MSG_ENUM.GAME2CLIENT_NOTIFY_OUTCARD, 0);
	}

	/// <summary>Runs the steps until one awaits a player's reply.</summary>
	private void Run(Table table)
	{
		while (table.mPlaying && table.mAwait == null && table.mSteps.Count > 0)
		{
			Step step = table.mSteps[0];
			table.mSteps.RemoveAt(0);
			Seat seat = table.mSeats[step.mSeat];
			switch (step.mKind)
			{
			case MSG_ENUM.GAME2CLIENT_SENDCARD:
				Draw(table, step.mSeat);
				break;
			case MSG_ENUM.GAME2CLIENT_NOTIFY_OUTCARD:
				ToAll(table, Msg(step.mKind, seat.mId).Apply(w => w.Write(seat.mId)), null);
				if (seat.Plays) Await(table, step);
				else OutCard(table, step.mSeat, AutoCard(seat), seat.mAccount != null);
				break;
			default:
				if (!seat.Plays) break;
				Send(seat.mAccount, Msg(step.mKind, seat.mId).Apply(w => w.Write(step.mArg)));
				Await(table, step);
				break;
			}
		}
	}

	private void Await(Table table, Step step)
	{
		table.mAwait = step;
		int generation = ++table.mAwaitGeneration;
		int wait = int.Parse(Setting("tablewait", "25")) * 1000;
		Timer timer = null;
		timer = new Timer(_ =>
		{
			lock (mLock)
			{
				TimeOut(table, generation);
			}
			timer.Dispose();
		}, null, wait, Timeout.Infinite);
	}

	/// <summary>A check not answered in time is a pass; an out card is played for the player.</summary>
	private void TimeOut(Table table, int generation)
	{
		if (table.mAwait == null || generation != table.mAwaitGeneration) return;
		Step step = table.mAwait;
		table.mAwait = null;
		if (step.mKind == MSG_ENUM.GAME2CLIENT_NOTIFY_OUTCARD)
		{
			OutCard(table, step.mSeat, AutoCard(table.mSeats[step.mSeat]), true);
		}
		Run(table);
	}

	/// <summary>The card just drawn, else the highest card that is not a wild card.</summary>
	private static int AutoCard(Seat seat)
	{
		if (seat.mHand.Contains(seat.mLastDraw) && seat.mLastDraw < 110) return seat.mLastDraw;
		int best = -1;
		foreach (int c in seat.mHand)
		{
			if (c < 110 && c > best) best = c;
		}
		return best;
	}

	private void Draw(Table table, int seat)
	{
		if (table.mNext >= table.mDeck.Count)
		{
			Huang(table);
			return;
		}
		Seat s = table.mSeats[seat];
		int card = table.mDeck[table.mNext++];
		s.mHand.Add(card);
		s.mLastDraw = card;
		foreach (Seat to in table.mSeats)
		{
			if (to.mAccount != null) Send(to.mAccount, Msg(MSG_ENUM.GAME2CLIENT_SENDCARD, s.mId).Apply(w => { w.Write(s.mId); w.Write(to == s ? (uint)card : 112u); }));
		}
		OwnTurn(table, seat);
	}

	private void OutCard(Table table, int seat, int card, bool auto)
	{
		Seat s = table.mSeats[seat];
		s.mHand.Remove(card);
		table.mCurCard = card;
		table.mCurSeat = seat;
		ToAll(table, Msg(MSG_ENUM.GAME2CLIENT_PLAYER_OUTCARD, s.mId).Apply(w => { w.Write(s.mId); w.Write((uint)card); w.Write(auto ? 1u : 0u); }), null);
		table.mSteps.Clear();
		for (int k = 1; k < 3; ++k)
		{
			Add(table, (seat + k) % 3, MSG_ENUM.GAME2CLIENT_NOTIFY_CHECKHU, 0);
			Add(table, (seat + k) % 3, MSG_ENUM.GAME2CLIENT_NOTIFY_CHECKZHAO, 0);
		}
		Add(table, (seat + 1) % 3, MSG_ENUM.GAME2CLIENT_SENDCARD, 0);
	}

	/// <summary>A reply counts only from the seat awaited and for the step it answers.</summary>
	private void Reply(Session session, MSG_ENUM kind, byte[] data)
	{
		Table table = session.mAccount != null ? session.mAccount.mTable : null;
		if (table == null || table.mAwait == null) return;
		Step step = table.mAwait;
		if (table.mSeats[step.mSeat].mAccount != session.mAccount) return;
		bool outTurn = step.mKind == MSG_ENUM.GAME2CLIENT_NOTIFY_OUTCARD;
		if (outTurn != (kind == MSG_ENUM.CLIENT2GAME_REQ_OUTCARD)
			|| kind == MSG_ENUM.CLIENT2GAME_REQ_HU && step.mKind != MSG_ENUM.GAME2CLIENT_NOTIFY_CHECKHU
			|| kind == MSG_ENUM.CLIENTANDGAME_TONG && step.mKind == MSG_ENUM.GAME2CLIENT_NOTIFY_CHECKHU)
		{
			return;
		}
		table.mAwait = null;
		if (kind == MSG_ENUM.CLIENT2GAME_REQ_OUTCARD)
		{
			int card = (int)BitConverter.ToUInt32(data, 8);
			OutCard(table, step.mSeat, table.mSeats[step.mSeat].mHand.Contains(card) ? card : AutoCard(table.mSeats[step.mSeat]), false);
		}
		else if (kind == MSG_ENUM.CLIENTANDGAME_TONG)
		{
			Meld(table, step, data);
		}
		else if (kind == MSG_ENUM.CLIENT2GAME_REQ_HU)
		{
			Hu(table, step, data);
		}
		Run(table);
	}

	private static TongCard ReadTong(byte[] data, int pos)
	{
		TongCard t = new TongCard();
		t.ReadFromBytes(data, pos, false);
		return t;
	}

	/// <summary>
	/// The meld as the client keeps it (Player.OnTong): the discard joins a DUI/ZHAO/KAIFAN, a
	/// KAIFAN or DOUBLETONG replaces the TONG of its model, an ADDFAN the ZHAO. Then the seat plays,
	/// after a draw when the meld left the hand at 3n+1.
	/// </summary>
	private void Meld(Table table, Step step, byte[] data)
	{
		Seat s = table.mSeats[step.mSeat];
		TongCard t = ReadTong(data, 12);
		foreach (int c in t.mCard) s.mHand.Remove(c);
		TongCard kept = new TongCard { Model = t.Model, mTongType = t.mTongType, mCard = new List<int>(t.mCard) };
		if (step.mKind == MSG_ENUM.GAME2CLIENT_NOTIFY_CHECKZHAO)
		{
			kept.mCard.Add(table.mCurCard);
			table.mCurCard = -1;
		}
		if (t.mTongType == TongCardType.KAIFAN || t.mTongType == TongCardType.DOUBLETONG || t.mTongType == TongCardType.ADDFAN)
		{
			TongCardType replaced = t.mTongType == TongCardType.ADDFAN ? TongCardType.ZHAO : TongCardType.TONG;
			s.mMelds.RemoveAll(m => m.mTongType == replaced && m.mCard.Count > 0 && m.mCard[0] / 5 == kept.mCard[0] / 5);
		}
		s.mMelds.Add(kept);
		byte[] echo = new byte[28];
		Array.Copy(data, echo, Math.Min(28, data.Length));
		Array.Copy(BitConverter.GetBytes(s.mId), 0, echo, 8, 4);
		ToAll(table, echo, null);
		table.mSteps.Clear();
		if (s.mHand.Count % 3 == 1) Add(table, step.mSeat, MSG_ENUM.GAME2CLIENT_SENDCARD, 0);
		else Add(table, step.mSeat, MSG_ENUM.GAME2CLIENT_NOTIFY_OUTCARD, 0);
	}

	/// <summary>
	/// The hand ends with the winner's request: his arrangement as sent, every seat's melds, the
	/// losers paying the base money each (the discarder twice), reputation 1 and a reward of one
	/// ticket to the winner.
	/// </summary>
	private void Hu(Table table, Step step, byte[] data)
	{
		bool self = step.mArg == 1;
		int b = (int)table.mRoom.mBase;
		int reward = 1;
		ByteWriteStream w = Msg(MSG_ENUM.GAME2CLIENT_PLAYER_HU, table.mSeats[step.mSeat].mId);
		w.Write(3);
		int win = 0;
		for (int i = 0; i < 3; ++i)
		{
			if (i == step.mSeat) continue;
			bool discarder = !self && i == table.mCurSeat;
			int money = discarder ? -2 * b : -b;
			win -= money;
			Settle(w, table.mSeats[i], money, 0, discarder ? 2 : 4);
		}
		Settle(w, table.mSeats[step.mSeat], win, 1, self ? 1 : 0);
		List<TongCard> melds = new List<TongCard>();
		foreach (Seat s in table.mSeats) melds.AddRange(s.mMelds);
		w.Write(melds.Count);
		byte[] head = w.PitchData();
		byte[] tongs = new byte[16 * melds.Count];
		for (int i = 0; i < melds.Count; ++i) melds[i].WriteToBytes(tongs, 16 * i);
		byte[] tail = new byte[16];
		Array.Copy(BitConverter.GetBytes(table.mSeats[step.mSeat].mId), 0, tail, 0, 4);
		Array.Copy(BitConverter.GetBytes(self ? table.mSeats[step.mSeat].mLastDraw : table.mCurCard), 0, tail, 8, 4);
		Array.Copy(BitConverter.GetBytes(reward), 0, tail, 12, 4);
		List<byte> message = new List<byte>(head);
		message.AddRange(tongs);
		for (int i = 8; i < data.Length; ++i) message.Add(data[i]);
		message.AddRange(tail);
		EndHand(table, message.ToArray(), table.mSeats[step.mSeat], reward);
	}

	private void Settle(ByteWriteStream w, Seat s, int money, int reputation, int huType)
	{
		w.Write(s.mId);
		w.Write(money);
		w.Write(reputation);
		w.Write((uint)huType);
		s.mMoney = money;
		if (s.mAccount != null) s.mAccount.mInfo.dwGameMoney = (uint)Math.Max(0, (int)s.mAccount.mInfo.dwGameMoney + money);
	}

	private void Huang(Table table)
	{
		ByteWriteStream w = Msg(MSG_ENUM.GAME2CLIENT_HUANG, 0);
		w.Write(3u);
		foreach (Seat s in table.mSeats) Settle(w, s, 0, 0, 6);
		EndHand(table, w.PitchData(), null, 0);
	}

	/// <summary>
	/// After the result, each seated account is counted (see Count); then a player whose money is now
	/// below the room's minimum or above its maximum is kicked (reason 1 or 2).
	/// </summary>
	private void EndHand(Table table, byte[] message, Seat winner, int reward)
	{
		ToAll(table, message, null);
		table.mPlaying = false;
		table.mSteps.Clear();
		table.mAwait = null;
		++table.mAwaitGeneration;
		uint seconds = (uint)(DateTime.Now - table.mStart).TotalSeconds;
		for (int i = 0; i < 3; ++i)
		{
			Seat s = table.mSeats[i];
			s.mReady = false;
			if (s.mAccount != null)
			{
				Count(table, s, s == winner ? reward : 0, seconds);
			}
			else if (!s.mBot)
			{
				// A player who escaped leaves his seat now.
				table.mSeats[i] = null;
				ToAll(table, Msg(MSG_ENUM.GAME2CLIENT_PLAYER_LEAVE_TABLE, s.mId).Apply(x => x.Write(s.mId)), null);
			}
		}
		if (!Array.Exists(table.mSeats, s => s != null && s.mAccount != null)) mTables.Remove(table);
		SmallRoom r = FindSmallRoom(table.mRoom.mSmallRoomId);
		foreach (Seat s in (Seat[])table.mSeats.Clone())
		{
			if (s == null || s.mAccount == null) continue;
			uint money = s.mAccount.mInfo.dwGameMoney;
			if (money < r.mMin || money > r.mMax) Kick(s.mAccount, money < r.mMin ? 1u : 2u);
		}
	}

	/// <summary>
	/// What a hand changes in a seated account, each sent as the client reads it
	/// (PlayerData.SetPlayerData): the money, the winner's reward in tickets, a win, a loss or a
	/// no-loss in the day's counters and the profile's, the hand's seconds, and at a match table its
	/// hands and score.
	/// </summary>
	private void Count(Table table, Seat s, int reward, uint seconds)
	{
		Account a = s.mAccount;
		PlayerInfoData p = a.mInfo;
		SendPlayerData(a, PlayerDataEnum.PD_MONEY, p.dwGameMoney);
		if (reward > 0) SendPlayerData(a, PlayerDataEnum.PD_GOLD, p.dwGoldMoney += (uint)reward);
		if (s.mMoney > 0)
		{
			p.dwWinNum++;
			SendPlayerData(a, PlayerDataEnum.PD_DAY_WIN_NUM, ++p.dwDayWinNum);
		}
		else if (s.mMoney < 0)
		{
			p.dwLostNum++;
			SendPlayerData(a, PlayerDataEnum.PD_DAY_LOSS_NUM, ++p.dwDayLostNum);
		}
		else
		{
			p.dwNoLostNum++;
			SendPlayerData(a, PlayerDataEnum.PD_DAY_NOLOSS_NUM, ++p.dwDayNoLostNum);
		}
		SendPlayerData(a, PlayerDataEnum.PD_DAY_GAME_TIME, p.dwDayGameTime += seconds);
		if (table.mRoom.mRoomId == 105)
		{
			a.mMatchHands++;
			a.mMatchScore = (uint)Math.Max(0, (int)a.mMatchScore + s.mMoney);
			SendMatchs(a);
		}
	}

	/// <summary>Auto play on: the seat's turns are played for it, its checks passed.</summary>
	private void OnAutoCard(Session session, byte[] data)
	{
		Table table = session.mAccount.mTable;
		if (table == null) return;
		Seat seat = Array.Find(table.mSeats, s => s != null && s.mAccount == session.mAccount);
		seat.mAuto = BitConverter.ToUInt32(data, 8) != 0;
		if (seat.mAuto && table.mAwait != null && table.mSeats[table.mAwait.mSeat] == seat) TimeOut(table, table.mAwaitGeneration);
	}

	private void OnFixedChat(Session session, byte[] data)
	{
		Table table = session.mAccount.mTable;
		if (table == null) return;
		uint id = session.mAccount.mInfo.dwAccID;
		uint type = BitConverter.ToUInt32(data, 8);
		uint index = BitConverter.ToUInt32(data, 12);
		ToAll(table, Msg(MSG_ENUM.GAME2CLIENT_SEND_FIXEDCHAT, id).Apply(w => { w.Write(id); w.Write(type); w.Write(index); }), Array.Find(table.mSeats, s => s != null && s.mAccount == session.mAccount));
	}

	private void OnTextChat(Session session, byte[] data)
	{
		Table table = session.mAccount.mTable;
		if (table == null) return;
		uint id = session.mAccount.mInfo.dwAccID;
		string text = ReadString(Read(data));
		ToAll(table, Msg(MSG_ENUM.GAME2CLIENT_SEND_TEXTCHAT, id).Apply(w => { w.Write(id); w.Write(text); }), Array.Find(table.mSeats, s => s != null && s.mAccount == session.mAccount));
	}

	private void SwapResult(Account account, uint result)
	{
		Send(account, Msg(MSG_ENUM.CENTER2CLIENT_REQSWAPTONGRESULT, account.mInfo.dwAccID).Apply(w => w.Write(result)));
	}

	/// <summary>1 (choose a card to give) when the player has a TONG or DOUBLETONG on the table in a hand, else 0.</summary>
	private void OnReqSwapTong(Session session, byte[] data)
	{
		Table table = session.mAccount.mTable;
		Seat seat = table == null ? null : Array.Find(table.mSeats, s => s != null && s.mAccount == session.mAccount);
		bool may = table != null && table.mPlaying && seat.mMelds.Exists(m => m.mTongType == TongCardType.TONG || m.mTongType == TongCardType.DOUBLETONG);
		SwapResult(session.mAccount, may ? 1u : 0u);
	}

	/// <summary>
	/// Flag 1 keeps the card(s) to give and answers 3 (choose what to take); flag 2 swaps them and
	/// answers 4. The wire does not carry the card count: a TONG whose four cards are all held (or
	/// all in one meld) moves whole, anything else is one card.
	/// </summary>
	private void OnSwapTong(Session session, byte[] data)
	{
		Table table = session.mAccount.mTable;
		Seat seat = table == null ? null : Array.Find(table.mSeats, s => s != null && s.mAccount == session.mAccount);
		uint flag = BitConverter.ToUInt32(data, 8);
		if (seat == null || !table.mPlaying || flag == 2 && table.mSwapDown == null)
		{
			SwapResult(session.mAccount, 2);
			return;
		}
		TongCard t = new TongCard { Model = BitConverter.ToInt32(data, 12), mTongType = (TongCardType)BitConverter.ToInt32(data, 16) };
		List<int> four = new List<int> { data[20], data[21], data[22], data[23] };
		if (flag == 1)
		{
			t.mCard = four.TrueForAll(c => seat.mHand.Contains(c)) && t.mTongType == TongCardType.TONG ? four : new List<int> { data[20] };
			table.mSwapDown = t;
			SwapResult(session.mAccount, 3);
			return;
		}
		TongCard from = seat.mMelds.Find(m => m.mCard.Contains(data[20]));
		if (from == null)
		{
			SwapResult(session.mAccount, 2);
			return;
		}
		List<int> up = four.TrueForAll(c => from.mCard.Contains(c)) && t.mTongType == TongCardType.TONG ? four : new List<int> { data[20] };
		foreach (int c in up)
		{
			from.mCard.Remove(c);
			seat.mHand.Add(c);
		}
		foreach (int c in table.mSwapDown.mCard)
		{
			seat.mHand.Remove(c);
			from.mCard.Add(c);
		}
		table.mSwapDown = null;
		SwapResult(session.mAccount, 4);
	}
}
