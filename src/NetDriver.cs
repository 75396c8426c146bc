/*
 * Connect closes any earlier client, advances the connection counter and starts an asynchronous
 * connect. The completion and a background reader thread tag each result with that counter and
 * queue it. Service must be called regularly: it drains the queue and drops events from older
 * connections. It also takes the stream on the connected event and runs the callbacks. Replies to
 * the version, login and register requests are decoded here; every other id goes to
 * HandleServerMsg, which subclasses override with the other virtual hooks. Until Service has
 * handled the connected event, SendMessage does nothing.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace NetWork
{
	/// <summary>
	/// The client's connection to the login server at mLoginIp:mLoginPort. Every message is framed
	/// as its byte count (uint) and the message, which starts with uint mId, uint mAccId
	/// (little-endian). The driver's own login messages take the ids below 13 (DriverMsg); the
	/// rest are handed to HandleServerMsg. Service() delivers what has arrived, and every callback,
	/// on the caller's thread.
	/// </summary>
	public class NetDriver
	{
		public enum DriverMsg : uint
		{
			CHECK_VERSION = 1,//C->S version
			CHECK_VERSION_RESULT = 2,//S->C result, 0 = accepted
			LOGIN = 3,//C->S account type, account, password
			LOGIN_RESULT = 4,//S->C result, 0 = logged in as mAccId
			REGISTER = 5,//C->S account type, account, password
			REGISTER_RESULT = 6,//S->C result, 0 = registered (logged in when mAccId != 0)
		}

		public string mLoginIp = string.Empty;
		public int mLoginPort;

		protected uint m_dwAccountType;
		protected string m_account;
		protected string m_password;

		private uint mAccId;
		private int mVersion;
		private TcpClient mClient;
		private NetworkStream mStream;
		/// <summary>
		/// Connection counter: Connect and Release raise it, and Service ignores any event whose
		/// stamp differs. For example, after two quick Connect calls, the first attempt's late
		/// "connected" event carries 1 while the counter is 2, so it is dropped.
		/// </summary>
		private int mConnection;
		private readonly ConcurrentQueue<Event> mEvents = new ConcurrentQueue<Event>();

		private class Event
		{
			public int mConnection;
			public int mKind;//0 message, 1 connected, 2 connect failed, 3 lost
			public byte[] mData;
		}

		public void Init()
		{
			mAccId = 0;
		}

		public void SetVersion(int version)
		{
			mVersion = version;
		}

		public void SetAccountInfo(uint accountType, string account, string password)
		{
			m_dwAccountType = accountType;
			m_account = account;
			m_password = password;
		}

		public uint GetAccID()
		{
			return mAccId;
		}

		public void Connect()
		{
			Close();
			// The counter is captured before the asynchronous work, so results arriving later on
			// other threads stay tied to this attempt.
			int connection = ++mConnection;
			TcpClient client = new TcpClient();
			mClient = client;
			OnStartConnectLoginServer();
			client.ConnectAsync(mLoginIp, mLoginPort).ContinueWith(task =>
			{
				if (task.IsFaulted || task.IsCanceled)
				{
					Post(connection, 2, null);
					return;
				}
				Post(connection, 1, null);
				// One reader thread per connection; it is a background thread, so it does not keep
				// the process alive.
				Thread reader = new Thread(() => Receive(client, connection));
				reader.IsBackground = true;
				reader.Start();
			});
		}

		public void ReConnect()
		{
			OnStartReconnect();
			Connect();
		}

		public void Disconnect()
		{
			if (mClient == null)
			{
				return;
			}
			Close();
			// The loss is queued rather than reported at once, so OnLostConnect runs inside the
			// next Service call.
			Post(mConnection, 3, null);
		}

		public void Release()
		{
			Close();
			// With the counter raised, anything the closed client still queues is ignored and no
			// callback fires.
			mConnection++;
		}

		public void ReqCheckVersion()
		{
			SendDriverMsg(DriverMsg.CHECK_VERSION, (uint)mVersion);
		}

		public void Login()
		{
			OnStartLogin();
			SendAccount(DriverMsg.LOGIN);
		}

		public void Register()
		{
			SendAccount(DriverMsg.REGISTER);
		}

		public void SendMessage(byte[] data, int size)
		{
			// The field is read once. It stays null until Service handles the connected event, so
			// earlier sends are dropped silently.
			NetworkStream stream = mStream;
			if (stream == null)
			{
				return;
			}
			try
			{
				WriteFrame(stream, data, size);
			}
			catch (IOException)
			{
				// A failed write counts as a lost connection; a stream already disposed by Close
				// is ignored.
				Disconnect();
			}
			catch (ObjectDisposedException)
			{
			}
		}

		public void Service()
		{
			Event ev;
			while (mEvents.TryDequeue(out ev))
			{
				if (ev.mConnection != mConnection)
				{
					continue;
				}
				switch (ev.mKind)
				{
					case 0:
						Dispatch(ev.mData);
						break;
					case 1:
						// The stream is taken only here, on the thread that calls Service.
						mStream = mClient.GetStream();
						OnConnectLoginServerSucessful();
						break;
					case 2:
						Close();
						OnConnectFailed();
						break;
					case 3:
						Close();
						OnLostConnect();
						break;
				}
			}
		}

		private void Dispatch(byte[] data)
		{
			uint id = BitConverter.ToUInt32(data, 0);
			uint accId = BitConverter.ToUInt32(data, 4);
			// Messages shorter than 12 bytes are treated as result 0.
			uint result = data.Length >= 12 ? BitConverter.ToUInt32(data, 8) : 0;
			switch ((DriverMsg)id)
			{
				case DriverMsg.CHECK_VERSION_RESULT:
					if (result == 0) OnCheckVersionSucessful();
					else OnConnectFailed();
					break;
				case DriverMsg.LOGIN_RESULT:
				case DriverMsg.REGISTER_RESULT:
					if (result != 0)
					{
						if (id == (uint)DriverMsg.LOGIN_RESULT) OnLoginFailed(result);
						else OnRegisterFailed(result);
					}
					else if (accId != 0)
					{
						mAccId = accId;
						OnLoginSucessful();
					}
					break;
				default:
					HandleServerMsg(id, data, data.Length);
					break;
			}
		}

		private void SendAccount(DriverMsg id)
		{
			ByteWriteStream ws = ByteWriteStream.Instance;
			ws.Write((uint)id);
			// The account id is sent as 0 because no login has succeeded yet.
			ws.Write(0u);
			ws.Write(m_dwAccountType);
			ws.Write(m_account);
			ws.Write(m_password);
			byte[] data = ws.PitchData();
			SendMessage(data, data.Length);
		}

		private void SendDriverMsg(DriverMsg id, uint value)
		{
			ByteWriteStream ws = ByteWriteStream.Instance;
			ws.Write((uint)id);
			ws.Write(mAccId);
			ws.Write(value);
			byte[] data = ws.PitchData();
			SendMessage(data, data.Length);
		}

		private void Receive(TcpClient client, int connection)
		{
			try
			{
				NetworkStream stream = client.GetStream();
				byte[] data;
				// The loop ends when the peer closes (null) or on any exception, for example after
				// Close disposes the socket. Either way the loss is posted with this reader's own
				// counter.
				while ((data = ReadFrame(stream)) != null)
				{
					Post(connection, 0, data);
				}
			}
			catch (Exception)
			{
			}
			Post(connection, 3, null);
		}

		private void Post(int connection, int kind, byte[] data)
		{
			mEvents.Enqueue(new Event { mConnection = connection, mKind = kind, mData = data });
		}

		private void Close()
		{
			if (mClient != null)
			{
				mClient.Close();
			}
			mClient = null;
			mStream = null;
		}

		public static void WriteFrame(Stream stream, byte[] data, int size)
		{
			// Example: a message of size 8 gives a 12-byte frame, the first 4 bytes holding 8 in
			// BitConverter's byte order.
			byte[] frame = new byte[size + 4];
			BitConverter.GetBytes((uint)size).CopyTo(frame, 0);
			Array.Copy(data, 0, frame, 4, size);
			stream.Write(frame, 0, frame.Length);
		}

		/// <summary>
		/// The next whole message, or null once the other side has closed.
		/// </summary>
		public static byte[] ReadFrame(Stream stream)
		{
			byte[] head = new byte[4];
			if (!ReadAll(stream, head))
			{
				return null;
			}
			// The buffer size is taken straight from the 4-byte prefix.
			byte[] data = new byte[BitConverter.ToUInt32(head, 0)];
			return ReadAll(stream, data) ? data : null;
		}

		private static bool ReadAll(Stream stream, byte[] buffer)
		{
			int read = 0;
			while (read < buffer.Length)
			{
				// Stream.Read may return fewer bytes than asked, so it repeats; 0 means the stream
				// has ended.
				int n = stream.Read(buffer, read, buffer.Length - read);
				if (n <= 0)
				{
					return false;
				}
				read += n;
			}
			return true;
		}

		public virtual void HandleServerMsg(uint srcMsg, byte[] pData, int nSize) { }
		public virtual void OnStartConnectLoginServer() { }
		public virtual void OnConnectLoginServerSucessful() { }
		public virtual void OnStartLogin() { }
		public virtual void OnLoginSucessful() { }
		public virtual void OnLoginFailed(uint errorCode) { }
		public virtual void OnRegisterFailed(uint errorCode) { }
		public virtual void OnGetGateInfoSucessful() { }
		public virtual void OnGetGateInfoFailed() { }
		public virtual void OnStartConnectGateServer() { }
		public virtual void OnConnectGateServerSucessful() { }
		public virtual void OnStartCheckGateData() { }
		public virtual void OnCheckGateSucessful() { }
		public virtual void OnCheckGateFailed() { }
		public virtual void OnStartReconnect() { }
		public virtual void OnConnectFailed() { }
		public virtual void OnLostConnect() { }
		public virtual void OnKickPlayer() { }
		public virtual void OnCheckVersionSucessful() { }
	}
}
