// Stand-in of the game's login, lobby and table servers (a game server is not rebuilt here): it
// listens on 127.0.0.1, speaks the client's framing and login sequence (NetWork.NetDriver), and
// answers each client message with the message the client handles, computed from the request and
// a small in-memory state. Each area of the game adds its handlers in its own file (partial class).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NetWork;

public partial class GameServer
{
	public const uint ProtocolVersion = 3;

	public partial class Account
	{
		public string mName;
		public string mPassword;
		public PlayerInfoData mInfo = new PlayerInfoData();
		public Session mSession;
	}

	public class Session
	{
		public TcpClient mClient;
		public Account mAccount;

		public void Send(byte[] data)
		{
			try
			{
				NetDriver.WriteFrame(mClient.GetStream(), data, data.Length);
			}
			catch (Exception)
			{
			}
		}
	}

	/// <summary>Settings given on the command line as key=value (see the README).</summary>
	public readonly Dictionary<string, string> mSettings = new Dictionary<string, string>();
	public readonly object mLock = new object();
	public readonly Dictionary<string, Account> mAccounts = new Dictionary<string, Account>();
	public readonly Dictionary<uint, Account> mAccountsById = new Dictionary<uint, Account>();
	private readonly Dictionary<uint, Action<Session, byte[]>> mHandlers = new Dictionary<uint, Action<Session, byte[]>>();
	private readonly List<Action<Session>> mLoginHooks = new List<Action<Session>>();
	/// <summary>What the lobby reads as it loads: sent before the user info, which loads it.</summary>
	private readonly List<Action<Session>> mLobbyHooks = new List<Action<Session>>();
	private readonly List<Action<Session>> mLeaveHooks = new List<Action<Session>>();
	private readonly Random mRandom = new Random();
	private TcpListener mListener;
	// Six digits: the client takes only ids of six or more digits (FriendAddUI), and 100001 is the system mail sender.
	private uint mNextId = 100002;

	public int Port
	{
		get { return ((IPEndPoint)mListener.LocalEndpoint).Port; }
	}

	public GameServer(IEnumerable<string> settings)
	{
		foreach (string s in settings)
		{
			int eq = s.IndexOf('=');
			if (eq > 0) mSettings[s.Substring(0, eq)] = s.Substring(eq + 1);
		}
		On(NetDriver.DriverMsg.CHECK_VERSION, OnCheckVersion);
		On(NetDriver.DriverMsg.LOGIN, OnLogin);
		On(NetDriver.DriverMsg.REGISTER, OnRegister);
		InitLobby();
		InitFriends();
		InitStore();
		InitRooms();
		InitTable();
	}

	partial void InitLobby();
	partial void InitFriends();
	partial void InitStore();
	partial void InitRooms();
	partial void InitTable();

	public string Setting(string key, string byDefault)
	{
		string value;
		return mSettings.TryGetValue(key, out value) ? value : byDefault;
	}

	public void On(object id, Action<Session, byte[]> handler)
	{
		mHandlers[Convert.ToUInt32(id)] = handler;
	}

	public void Start(int port)
	{
		mListener = new TcpListener(IPAddress.Loopback, port);
		mListener.Start();
		Thread accept = new Thread(AcceptLoop);
		accept.IsBackground = true;
		accept.Start();
	}

	public void Stop()
	{
		mListener.Stop();
		lock (mLock)
		{
			foreach (Account account in mAccounts.Values)
			{
				if (account.mSession != null) account.mSession.mClient.Close();
			}
		}
	}

	private void AcceptLoop()
	{
		try
		{
			while (true)
			{
				TcpClient client = mListener.AcceptTcpClient();
				Thread reader = new Thread(() => Serve(new Session { mClient = client }));
				reader.IsBackground = true;
				reader.Start();
			}
		}
		catch (Exception)
		{
		}
	}

	private void Serve(Session session)
	{
		try
		{
			NetworkStream stream = session.mClient.GetStream();
			byte[] data;
			while ((data = NetDriver.ReadFrame(stream)) != null)
			{
				uint id = BitConverter.ToUInt32(data, 0);
				Action<Session, byte[]> handler;
				lock (mLock)
				{
					if (mHandlers.TryGetValue(id, out handler))
					{
						handler(session, data);
					}
					else
					{
						Console.WriteLine("no answer for message " + id);
					}
				}
			}
		}
		catch (Exception e)
		{
			if (!(e is System.IO.IOException || e is ObjectDisposedException)) Console.WriteLine(e);
		}
		lock (mLock)
		{
			if (session.mAccount != null && session.mAccount.mSession == session)
			{
				foreach (Action<Session> hook in mLeaveHooks) hook(session);
				session.mAccount.mSession = null;
			}
		}
		session.mClient.Close();
	}

	/// <summary>Starts a message: its id and account id, then the fields the caller writes.</summary>
	public static ByteWriteStream Msg(object id, uint accId)
	{
		ByteWriteStream ws = ByteWriteStream.Instance;
		ws.Write(Convert.ToUInt32(id));
		ws.Write(accId);
		return ws;
	}

	public static ByteReadStream Read(byte[] data)
	{
		ByteReadStream rs = ByteReadStream.Instance;
		rs.SetReadData(data);
		uint skip;
		rs.Read(out skip);
		rs.Read(out skip);
		return rs;
	}

	public static uint ReadUInt(ByteReadStream rs)
	{
		uint value;
		rs.Read(out value);
		return value;
	}

	public static string ReadString(ByteReadStream rs)
	{
		string value;
		rs.Read(out value);
		return value;
	}

	public void Send(Account account, ByteWriteStream ws)
	{
		byte[] data = ws.PitchData();
		if (account != null && account.mSession != null) account.mSession.Send(data);
	}

	public void Broadcast(ByteWriteStream ws)
	{
		byte[] data = ws.PitchData();
		foreach (Account account in mAccounts.Values)
		{
			if (account.mSession != null) account.mSession.Send(data);
		}
	}

	private void OnCheckVersion(Session session, byte[] data)
	{
		uint version = BitConverter.ToUInt32(data, 8);
		session.Send(Msg(NetDriver.DriverMsg.CHECK_VERSION_RESULT, 0).Apply(w => w.Write(version == ProtocolVersion ? 0u : 1u)));
	}

	private void OnRegister(Session session, byte[] data)
	{
		ByteReadStream rs = Read(data);
		uint type = ReadUInt(rs);
		string name = ReadString(rs);
		string password = ReadString(rs);
		if (type == 0)
		{
			do
			{
				name = "u" + mRandom.Next(100000, 999999);
			}
			while (mAccounts.ContainsKey(name));
			password = mRandom.Next(100000, 999999).ToString();
			CreateAccount(name, password);
			session.Send(Msg(NetDriver.DriverMsg.REGISTER_RESULT, 0).Apply(w => w.Write(0u)));
			session.Send(Msg(MSG_ENUM.CENTER2CLIENT_QUIKEREGSTER, 0).Apply(w => { w.Write(name); w.Write(password); }));
			return;
		}
		if (mAccounts.ContainsKey(name))
		{
			session.Send(Msg(NetDriver.DriverMsg.REGISTER_RESULT, 0).Apply(w => w.Write(1u)));
			return;
		}
		Account account = CreateAccount(name, password);
		LogIn(session, account, NetDriver.DriverMsg.REGISTER_RESULT);
	}

	private void OnLogin(Session session, byte[] data)
	{
		ByteReadStream rs = Read(data);
		ReadUInt(rs);
		string name = ReadString(rs);
		string password = ReadString(rs);
		Account account;
		if (!mAccounts.TryGetValue(name, out account) || account.mPassword != password)
		{
			session.Send(Msg(NetDriver.DriverMsg.LOGIN_RESULT, 0).Apply(w => w.Write(1u)));
			return;
		}
		if (account.mSession != null && account.mSession != session)
		{
			Session old = account.mSession;
			foreach (Action<Session> hook in mLeaveHooks) hook(old);
			old.Send(Msg(MSG_ENUM.CENTER2CLIENT_REPEATLOGIN, account.mInfo.dwAccID).PitchData());
			old.mAccount = null;
		}
		LogIn(session, account, NetDriver.DriverMsg.LOGIN_RESULT);
	}

	private Account CreateAccount(string name, string password)
	{
		Account account = new Account { mName = name, mPassword = password };
		account.mInfo.dwAccID = mNextId++;
		account.mInfo.strNicName = name;
		account.mInfo.dwGameMoney = uint.Parse(Setting("money", "20000"));
		account.mInfo.dwNumDoublecard = uint.Parse(Setting("doublecards", "0"));
		mAccounts[name] = account;
		mAccountsById[account.mInfo.dwAccID] = account;
		Console.WriteLine("account " + name + " = " + account.mInfo.dwAccID);
		return account;
	}

	private void LogIn(Session session, Account account, NetDriver.DriverMsg result)
	{
		uint id = account.mInfo.dwAccID;
		session.mAccount = account;
		account.mSession = session;
		session.Send(Msg(result, id).Apply(w => w.Write(0u)));
		// The download addresses (a folder on this machine by default) go before the version, whose
		// update prompt opens the pc one.
		string port = PagePort();
		if (port == "") port = Port.ToString();
		string download = Setting("download", "http://127.0.0.1:" + port + "/download/");
		session.Send(Msg(MSG_ENUM.CLIENT2CENTER_GetURL, id).Apply(w => { w.Write(download + "iphone"); w.Write(download + "pc"); w.Write(download + "apk"); }));
		session.Send(Msg(MSG_ENUM.CENTER2CLIENT_VERSION, id).Apply(w => { w.Write(Setting("version", "1.0")); w.Write(Setting("update", "")); }));
		foreach (Action<Session> hook in mLobbyHooks) hook(session);
		SendUserInfo(account);
		foreach (Action<Session> hook in mLoginHooks) hook(session);
	}

	public void SendUserInfo(Account account)
	{
		PlayerInfoData p = account.mInfo;
		ByteWriteStream w = Msg(MSG_ENUM.CLIENT2CENTER_USER_INFO, p.dwAccID);
		foreach (object v in new object[] { p.dwAccID, p.strNicName, p.dwSex, p.dwGameMoney, p.dwGoldMoney, p.dwWinNum,
			p.dwLostNum, p.dwNoLostNum, p.dwTitle, p.dwTitleName, p.dwVipLevel, p.dwVipExp, p.dwLevel, p.dwExp,
			p.dwHeadIndex, p.dwDayWinNum, p.dwDayLostNum, p.dwDayNoLostNum, p.dwDayGameTime, p.dwNumTrumpet,
			p.dwNumDoublecard, p.dwIsAuthenticate, p.dwTopUpMoney, p.dwCardUseNum, p.dwIsBound, p.dwIsBound })
		{
			if (v is string) w.Write((string)v);
			else w.Write((uint)v);
		}
		Send(account, w);
	}

	public static int Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 7000;
		// Without a proxy setting the notice page is served on the next port, where the host points it.
		if (Environment.GetEnvironmentVariable("http_proxy") == null)
		{
			Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + (port + 1));
		}
		GameServer server = new GameServer(args);
		server.Start(port);
		Console.WriteLine("game server stand-in on 127.0.0.1:" + server.Port);
		Console.In.ReadToEnd();
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}
}

static class ByteWriteStreamExtensions
{
	public static byte[] Apply(this ByteWriteStream ws, Action<ByteWriteStream> fields)
	{
		fields(ws);
		return ws.PitchData();
	}
}
