// The store part of the server stand-in: the money and top-up leaderboards computed from the
// accounts, the day's task rewards (play time, wins, games) and the seven-day login reward, the
// ticket exchange, the notices (also served as the web notice page over HTTP, see below) and the
// first share.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NetWork;

public partial class GameServer
{
	public partial class Account
	{
		/// <summary>Tickets given at the first login (setting tickets=N) are given once.</summary>
		public bool mStoreStarted;
		/// <summary>The day the task reward levels below belong to.</summary>
		public DateTime mRewardDay;
		/// <summary>Per task reward (time, wins, games): how many of its targets are claimed today.</summary>
		public int[] mRewardLevel = new int[3];
		/// <summary>Login rewards claimed on days in a row, up to the last claim, and the day of that claim.</summary>
		public int mLoginDays;
		public DateTime mLoginClaimed;
		public bool mShared;
	}

	public const uint RewardDone = 10000000;
	// The day's targets of each task reward: seconds of play, wins, games; and what each pays.
	static readonly uint[][] msRewardDest = { new uint[] { 600, 1800, 3600 }, new uint[] { 3, 10 }, new uint[] { 5, 20 } };
	static readonly uint[][] msRewardMoney = { new uint[] { 1000, 2000, 5000 }, new uint[] { 1000, 3000 }, new uint[] { 1000, 3000 } };
	static readonly uint[] msLoginMoney = { 1000, 2000, 3000, 4000, 5000, 6000, 8000 };
	// Tickets each exchange tier costs (the client's StorePanelUI checks the same).
	static readonly uint[] msExchangeCost = { 400, 1200, 2000, 4000, 200000 };

	/// <summary>The notices: {type, time, title, lines joined by '#'}; null when they could not be read.</summary>
	public List<string[]> mNotices;
	public readonly List<string> mExchanges = new List<string>();

	partial void InitStore()
	{
		mNotices = LoadNotices(Setting("notices", null));
		mLoginHooks.Add(session =>
		{
			Account account = session.mAccount;
			if (!account.mStoreStarted)
			{
				account.mStoreStarted = true;
				account.mInfo.dwGoldMoney += uint.Parse(Setting("tickets", "0"));
				SendPlayerData(account, PlayerDataEnum.PD_GOLD, account.mInfo.dwGoldMoney);
			}
			SendRewardStates(account);
			SendNotices(account);
			PushLeaderboards();
		});
		On(MSG_ENUM.CLIENT2CENTER_REQ_REWARD, OnReqReward);
		Action<Session, byte[]> feedback;
		mHandlers.TryGetValue((uint)MSG_ENUM.CLIENT2CENTER_FADEBACK, out feedback);
		On(MSG_ENUM.CLIENT2CENTER_FADEBACK, (session, data) =>
		{
			ByteReadStream rs = Read(data);
			string title = ReadString(rs);
			string content = ReadString(rs);
			int tier;
			rs.Read(out tier);
			if (title == "Reward" && session.mAccount != null) StoreExchange(session.mAccount, tier, content);
			else if (feedback != null) feedback(session, data);
		});
		On(MSG_ENUM.CLIENT2CENTER_FIRST_SHARE, (session, data) =>
		{
			if (session.mAccount != null && !session.mAccount.mShared)
			{
				session.mAccount.mShared = true;
				Console.WriteLine("first share: " + session.mAccount.mName);
			}
		});
		StartNoticePage();
	}

	/// <summary>Sends a message to the account: its id and account id, then the fields.</summary>
	void StoreSend(Account account, MSG_ENUM id, Action<ByteWriteStream> fields)
	{
		ByteWriteStream ws = Msg(id, account.mInfo.dwAccID);
		fields(ws);
		Send(account, ws);
	}

	/// <summary>Both boards, highest first, and each online account's own place (zero-based).</summary>
	public void PushLeaderboards()
	{
		List<Account>[] boards =
		{
			mAccounts.Values.OrderByDescending(a => a.mInfo.dwGameMoney).ThenBy(a => a.mInfo.dwAccID).ToList(),
			mAccounts.Values.OrderByDescending(a => a.mInfo.dwTopUpMoney).ThenBy(a => a.mInfo.dwAccID).ToList(),
		};
		foreach (Account account in mAccounts.Values.Where(a => a.mSession != null).ToList())
		{
			for (uint type = 0; type < 2; ++type)
			{
				List<Account> top = boards[type].Take(50).ToList();
				StoreSend(account, MSG_ENUM.CENTER2CLIENT_UPDATE_LEADBOARD, w =>
				{
					w.Write(type);
					w.Write(0u);
					w.Write((uint)top.Count);
					foreach (Account a in top)
					{
						w.Write(a.mInfo.dwAccID);
						w.Write(type == 0 ? a.mInfo.dwGameMoney : a.mInfo.dwTopUpMoney);
						w.Write(a.mInfo.strNicName);
					}
				});
			}
			StoreSend(account, MSG_ENUM.CENTER2CLIENT_SYNCSELF_LEADERBOARD, w =>
			{
				w.Write((uint)boards[0].IndexOf(account));
				w.Write((uint)boards[1].IndexOf(account));
			});
		}
	}

	/// <summary>How far the account is today: seconds played, wins, games.</summary>
	static uint RewardProgress(Account account, int type)
	{
		PlayerInfoData p = account.mInfo;
		return type == 0 ? p.dwDayGameTime : type == 1 ? p.dwDayWinNum : p.dwDayWinNum + p.dwDayLostNum + p.dwDayNoLostNum;
	}

	/// <summary>{type, target, money, state} of a reward: 0 in progress, 1 may be claimed, 2 claimed.</summary>
	uint[] RewardState(Account account, int type)
	{
		if (type == 3)
		{
			bool today = account.mLoginClaimed == DateTime.Today;
			int days = today ? (account.mLoginDays - 1) % 7 : account.mLoginClaimed == DateTime.Today.AddDays(-1) ? account.mLoginDays % 7 : 0;
			return new uint[] { 3, (uint)days, msLoginMoney[days], today ? 2u : 1u };
		}
		if (account.mRewardDay != DateTime.Today)
		{
			account.mRewardDay = DateTime.Today;
			account.mRewardLevel = new int[3];
		}
		int level = account.mRewardLevel[type];
		if (level >= msRewardDest[type].Length) return new uint[] { (uint)type, RewardDone, 0, 2 };
		uint dest = msRewardDest[type][level];
		return new uint[] { (uint)type, dest, msRewardMoney[type][level], RewardProgress(account, type) >= dest ? 1u : 0u };
	}

	public void SendRewardStates(Account account, params int[] types)
	{
		if (types.Length == 0) types = new int[] { 0, 1, 2, 3 };
		StoreSend(account, MSG_ENUM.CENTER2CLIENT_UPDATE_REWARD_STATE, w =>
		{
			w.Write((uint)types.Length);
			foreach (int type in types)
			{
				foreach (uint v in RewardState(account, type)) w.Write(v);
			}
		});
	}

	/// <summary>A claim pays a reward that is due and moves it to its next target (or to claimed).</summary>
	void OnReqReward(Session session, byte[] data)
	{
		Account account = session.mAccount;
		int type = (int)ReadUInt(Read(data));
		if (account == null || type > 3) return;
		uint[] state = RewardState(account, type);
		if (state[3] != 1)
		{
			SendRewardStates(account, type);
			return;
		}
		account.mInfo.dwGameMoney += state[2];
		SendPlayerData(account, PlayerDataEnum.PD_MONEY, account.mInfo.dwGameMoney);
		if (type == 3)
		{
			account.mLoginDays = (int)state[1] + 1;
			account.mLoginClaimed = DateTime.Today;
			SendRewardStates(account, type);
		}
		else
		{
			account.mRewardLevel[type]++;
			uint[] next = RewardState(account, type);
			StoreSend(account, MSG_ENUM.CENTER2CLIENT_SET_REWARD_DEST, w => { w.Write((uint)type); w.Write(next[1]); w.Write(next[2]); });
		}
		PushLeaderboards();
	}

	/// <summary>The exchange answers 1 without a bound phone, 2 without the tickets, else takes them and answers 0.</summary>
	void StoreExchange(Account account, int tier, string content)
	{
		uint result = 0;
		if (account.mInfo.dwIsBound != 1) result = 1;
		else if (tier < 0 || tier >= msExchangeCost.Length || account.mInfo.dwGoldMoney < msExchangeCost[tier]) result = 2;
		else
		{
			account.mInfo.dwGoldMoney -= msExchangeCost[tier];
			SendPlayerData(account, PlayerDataEnum.PD_GOLD, account.mInfo.dwGoldMoney);
			mExchanges.Add(account.mName + ": " + content);
			Console.WriteLine("exchange request from " + account.mName + ": " + content);
		}
		StoreSend(account, MSG_ENUM.CENTER2CLIENT_STOREREWARD, w => w.Write(result));
	}

	void SendNotices(Account account)
	{
		List<string[]> notices = mNotices ?? new List<string[]>();
		StoreSend(account, MSG_ENUM.CENTER2CLIENT_NOTICE, w =>
		{
			w.Write(notices.Count);
			foreach (string[] n in notices)
			{
				string[] lines = n[3].Split('#');
				w.Write(int.Parse(n[0]));
				w.Write(n[2]);
				w.Write(n[1]);
				w.Write(lines.Length);
				foreach (string line in lines) w.Write(line);
			}
		});
	}

	/// <summary>
	/// The notices from the file named by the setting notices=path, one a line as
	/// "type-time-title-line#line"; without the setting, the stand-in's own list. An unreadable
	/// file gives null.
	/// </summary>
	static List<string[]> LoadNotices(string path)
	{
		string[] lines =
		{
			"2-2026/12/01-新版本上线-三精、五精玩法全新开放#每日登录可领取金币",
			"0-2026/12/05-奖券兑换-对局赢取奖券#奖券可在商城兑换话费",
			"3-2026/12/08-停机维护-每周二6:00至7:00停机维护",
		};
		try
		{
			if (path != null) lines = File.ReadAllLines(path);
		}
		catch (Exception e)
		{
			Console.WriteLine("notices not read: " + e.Message);
			return null;
		}
		return lines.Where(l => l.Trim() != "").Select(l => l.Trim().Split(new char[] { '-' }, 4)).Where(f => f.Length == 4).ToList();
	}

	/// <summary>The web notice page: "1-count-" then type-time-title-lines of each notice; "2" when the notices could not be read.</summary>
	public string NoticePage()
	{
		lock (mLock)
		{
			if (mNotices == null) return "2";
			return string.Join("-", new string[] { "1", mNotices.Count.ToString() }.Concat(mNotices.SelectMany(n => n)));
		}
	}

	// The notice page is served over HTTP on this machine, on the port of the setting http=N or,
	// without it, on the port that the http_proxy environment variable names: the game's WWW goes
	// through that proxy, so the page's address in the code is never reached. One listener serves
	// the process's latest server (the tests start one server after another). The setting web=off
	// takes the page away, as a failed fetch.
	static GameServer msNoticeServer;
	static TcpListener msNoticeListener;

	/// <summary>The notice page's port: the setting http, else the port of http_proxy, else none.</summary>
	string PagePort()
	{
		Uri proxy;
		return Setting("http", Uri.TryCreate(Environment.GetEnvironmentVariable("http_proxy") ?? "", UriKind.Absolute, out proxy) ? proxy.Port.ToString() : "");
	}

	void StartNoticePage()
	{
		msNoticeServer = this;
		string port = PagePort();
		if (msNoticeListener != null || port == "") return;
		try
		{
			msNoticeListener = new TcpListener(IPAddress.Loopback, int.Parse(port));
			msNoticeListener.Start();
		}
		catch (SocketException e)
		{
			Console.WriteLine("notice page not served: " + e.Message);
			msNoticeListener = null;
			return;
		}
		Console.WriteLine("notice page on http://127.0.0.1:" + port + "/ (as the http_proxy)");
		Thread accept = new Thread(() =>
		{
			while (true)
			{
				TcpClient client = msNoticeListener.AcceptTcpClient();
				ThreadPool.QueueUserWorkItem(_ => ServePage(client));
			}
		});
		accept.IsBackground = true;
		accept.Start();
	}

	static void ServePage(TcpClient client)
	{
		try
		{
			using (client)
			{
				NetworkStream stream = client.GetStream();
				StringBuilder head = new StringBuilder();
				while (!head.ToString().EndsWith("\r\n\r\n"))
				{
					int b = stream.ReadByte();
					if (b < 0) return;
					head.Append((char)b);
				}
				string[] request = head.ToString().Split(' ');
				bool found = request.Length > 1 && request[1].EndsWith("/Info/info.html") && msNoticeServer.Setting("web", "on") == "on";
				byte[] body = Encoding.UTF8.GetBytes(found ? msNoticeServer.NoticePage() : "not found");
				byte[] reply = Encoding.ASCII.GetBytes((found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Type: text/html; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(reply, 0, reply.Length);
				stream.Write(body, 0, body.Length);
			}
		}
		catch (Exception)
		{
		}
	}
}
