using System.Net.Sockets;
using NetWork;
using UnityEngine;
using Xunit;

public class RoomsTests
{
	static TestGame Lobby(params string[] settings)
	{
		TestGame game = new TestGame(settings);
		game.Register("alice1", "abc123");
		game.Until(() => Engine.Find<RoomMgr>() != null);
		return game;
	}

	static void Table(TestGame game)
	{
		game.Until(() => Application.loadedLevelName == "TableScene");
	}

	static UIManage Manage
	{
		get { return Engine.Find<UIManage>(); }
	}

	/// <summary>Room 106 and its panel (or 105 and the match panel).</summary>
	static void Panel(TestGame game, int room)
	{
		game.Do("click RoomMgr.OnWidgetClick " + room);
		game.Do(room == 106 ? "click UIManage.OnOpenPersonalRoom" : "click UIManage.OnOpenMatchRoom");
		game.Until(() => (room == 106 ? Manage.mPersonalRoom : Manage.mMatchRoom).activeSelf);
	}

	static void Send(TcpClient client, object id, params object[] fields)
	{
		ByteWriteStream w = GameServer.Msg(id, 0);
		foreach (object f in fields)
		{
			if (f is string) w.Write((string)f);
			else w.Write((uint)f);
		}
		byte[] data = w.PitchData();
		NetDriver.WriteFrame(client.GetStream(), data, data.Length);
	}

	/// <summary>A second player, on its own connection, sitting at the personal table it created (1001).</summary>
	static TcpClient Bot(TestGame game, string password)
	{
		TcpClient client = new TcpClient("127.0.0.1", game.mServer.Port);
		Send(client, NetDriver.DriverMsg.REGISTER, 1u, "bot1", "pw1");
		Send(client, MSG_ENUM.CLIENT2CENTER_REQ_ENTER_ROOM, 106u);
		Send(client, MSG_ENUM.CLIENT2GAME_REQ_CREATE_PERSONALTABLE, 0u, 100u, password);
		game.Until(() => game.mServer.mTables.Count > 0);
		return client;
	}

	[Fact]
	public void RoomListShowsOnlineCounts()
	{
		using (TestGame game = Lobby())
		{
			Assert.Equal("0", Engine.Find<RoomMgr>().mBigRoomPlayerNum[0].text);
			game.Do("click RoomMgr.OnWidgetClick 101");
			Assert.Equal("0人在线", Engine.Find<RoomMgr>().mSmallRoomPlayerNum[1].text);
			Assert.Equal("5万金币以上", Engine.Find<RoomMgr>().mSmallRoomPlayerNum[5].text);
			game.Do("click RoomMgr.OnWidgetClick 1");
			game.Until(() => GameManager.msRoomData.GetRoomPlayernum(101) == 1);
		}
	}
}
