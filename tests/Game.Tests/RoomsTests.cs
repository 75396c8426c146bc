/*
 * Tests the room flow against the test server: the room list, quick start, money checks, kicks,
 * personal rooms and matches. The helpers find the visible UI, open the personal or match panel,
 * and wait for the table scene. Send and Bot go around the game client entirely. They write framed
 * messages on a raw TcpClient so a second player creates a personal table that the game can then
 * list, search and join.
 */
using System.Net.Sockets;
using NetWork;
using UnityEngine;
using Xunit;

public class RoomsTests
{
	/// <summary>
	/// Registers alice1 with the given settings, then waits until a visible RoomMgr exists, so room
	/// widgets can be clicked at once.
	/// </summary>
	static TestGame Lobby(params string[] settings)
	{
		TestGame game = new TestGame(settings);
		game.Register("alice1", "abc123");
		game.Until(() => Shown<RoomMgr>() != null);
		return game;
	}

	static T Shown<T>() where T : Component
	{
		// Returns the first component of type T that is active in the hierarchy, or null when
		// there is none. Inactive copies are skipped.
		return Engine.FindAll<T>().Find(c => c.gameObject.activeInHierarchy);
	}

	static void Do(TestGame game, params string[] commands)
	{
		foreach (string c in commands) game.Do(c);
	}

	static void Says(TestGame game, string text)
	{
		game.Until(() => game.Dialog == text);
		game.Do("click MessageBox.OnOkClick");
	}

	static void Table(TestGame game)
	{
		game.Until(() => Application.loadedLevelName == "TableScene");
	}

	static void Panel(TestGame game, int room)
	{
		game.Until(() => Shown<RoomMgr>() != null);
		// Room 106 opens the personal-room panel. Any other room opens the match panel. The wait
		// below accepts either of the two.
		Do(game, "click RoomMgr.OnWidgetClick " + room, room == 106 ? "click UIManage.OnOpenPersonalRoom" : "click UIManage.OnOpenMatchRoom");
		game.Until(() => Shown<PersonalRoomUI>() != null || Shown<MatchRoomUI>() != null);
	}

	static void Send(TcpClient client, object id, params object[] fields)
	{
		// Builds a message with the given id and 0 as its second argument. Each field is written
		// as a string if it is one, and otherwise cast to uint. So a boxed int such as 100 instead
		// of 100u throws InvalidCastException.
		ByteWriteStream w = GameServer.Msg(id, 0);
		foreach (object f in fields)
		{
			if (f is string) w.Write((string)f);
			else w.Write((uint)f);
		}
		byte[] data = w.PitchData();
		// Writes the bytes as one frame with their length, the same framing NetDriver uses for its
		// own traffic.
		NetDriver.WriteFrame(client.GetStream(), data, data.Length);
	}

	static TcpClient Bot(TestGame game, string password)
	{
		// A raw connection acting as a second player. The caller owns the TcpClient and disposes
		// it.
		TcpClient client = new TcpClient("127.0.0.1", game.mServer.Port);
		Send(client, NetDriver.DriverMsg.REGISTER, 1u, "bot1", "pw1");
		Send(client, MSG_ENUM.CLIENT2CENTER_REQ_ENTER_ROOM, 106u);
		// Enters personal room 106 and creates a table with 0 and base 100 plus the password. An
		// empty password makes an open table. The wait ensures the table exists on the server
		// before the game looks for it.
		Send(client, MSG_ENUM.CLIENT2GAME_REQ_CREATE_PERSONALTABLE, 0u, 100u, password);
		game.Until(() => game.mServer.mRoomTables.Count > 0);
		return client;
	}

	[Fact]
	public void RoomListCountsAndEnterTableOrStoreOffer()
	{
		using (TestGame game = Lobby())
		{
			Assert.Equal("0", Shown<RoomMgr>().mBigRoomPlayerNum[0].text);
			Assert.Equal("0", Shown<RoomMgr>().mBigRoomPlayerNum[2].text);
			// Opens room 102 and then small room 2, whose entry label requires 5万 (50000) coins.
			// The default balance is below that, so the top-up prompt appears.
			Do(game, "click RoomMgr.OnWidgetClick 102", "click RoomMgr.OnWidgetClick 2");
			Assert.Equal("5万金币以上", Shown<RoomMgr>().mSmallRoomPlayerNum[5].text);
			Assert.Equal("本房间最少需要5万金币,您的金币不足，请冲值", game.Dialog);
			Do(game, "click MessageBox.OnCancelClick", "click RoomMgr.OnWidgetClick 1");
			Table(game);
			// Small room 1 of room 102 seats the player at base 500 with game type 1.
			Assert.Equal(500u, GameManager.MainPlayer.BaseMoney);
			Assert.Equal(1u, GameManager.MainPlayer.GameType);
			// The room's player count includes this player while seated and drops back to 0 after
			// leaving through table menu widget 1.
			game.Until(() => GameManager.msRoomData.GetRoomPlayernum(102) == 1);
			game.Do("click TableMenuMange.OnWidgetClick 1");
			game.Until(() => GameManager.msRoomData.GetRoomPlayernum(102) == 0);
		}
	}

	[Fact]
	public void EnterRoomShowsItsTablesOrRefuses()
	{
		// The "closed=103" setting makes room 103 answer that it is not open yet.
		using (TestGame game = Lobby("closed=103"))
		{
			game.Do("click RoomMgr.OnWidgetClick 102");
			Assert.Equal("Smallroom_5j", Shown<RoomMgr>().mSmallRoomname.spriteName);
			Do(game, "click RoomMgr.OnBackRoom", "click RoomMgr.OnWidgetClick 103");
			Says(game, "即将开放，敬请期待");
			// After that refusal, the current room stays 100 and the big-room list is still shown.
			Assert.Equal(100u, GameManager.msRoomData.GetCurrentRoomId());
			Assert.True(Shown<RoomMgr>().mBigroom.activeSelf);
		}
	}

	[Fact]
	public void QuickStartPicksRoomNearestFiftyBases()
	{
		using (TestGame game = Lobby())
		{
			// Widget 30 is quick start. With the default balance it picks the room with base 500.
			game.Do("click RoomMgr.OnWidgetClick 30");
			Table(game);
			Assert.Equal(500u, GameManager.MainPlayer.BaseMoney);
		}
	}

	[Fact]
	public void TooLittleMoneyOffersStore()
	{
		// relief=0 keeps the server from raising the 400 coins, so the test stays below every room
		// minimum.
		using (TestGame game = Lobby("money=400", "relief=0"))
		{
			game.Do("click RoomMgr.OnWidgetClick 30");
			Says(game, "您的金币不足，没有找到合适的房间,请冲值");
			game.Until(() => Shown<StorePanelUI>() != null);
			game.Do("click UIManage.OnShopBack");
			Panel(game, 106);
			game.Do("click PersonalRoomUI.OnCreatRoom");
			// Creating a personal room needs at least 500 coins, which the 400 balance does not
			// reach.
			Assert.Equal("您的金币不足500，请充值", game.Dialog);
		}
	}

	[Fact]
	public void ReliefNoticeShowsInLobby()
	{
		using (TestGame game = Lobby("money=500"))
		{
			// A balance of 500 triggers the first relief payment of 2000, bringing the money to
			// 2500.
			game.Until(() => game.Dialog == "您的金币数量过少，已面临破产，系统第1次提供您2000金币的救济，每日最多4次，请充值以保持游戏的流畅");
			Assert.Equal(2500u, GameManager.msPlayerData.GetPlayerInfo().dwGameMoney);
		}
	}

	[Fact]
	public void TableErrorAndLeaveRoomReturnToLobby()
	{
		using (TestGame game = Lobby("money=60000"))
		{
			// With 60000 coins, small room 0 of room 101 is refused as too cheap, and the player
			// stays in room 100. Small room 1 accepts.
			Do(game, "click RoomMgr.OnWidgetClick 101", "click RoomMgr.OnWidgetClick 0");
			Says(game, "您的金币大于房间的最大金币限制，请选择更高级的房间");
			Assert.Equal(100u, GameManager.msRoomData.GetCurrentRoomId());
			Do(game, "click RoomMgr.OnWidgetClick 101", "click RoomMgr.OnWidgetClick 1");
			Table(game);
			// The server removes the player from the room, and the client returns to the main
			// scene.
			lock (game.mServer.mLock) game.mServer.LeaveRoom(game.mServer.mAccounts["alice1"]);
			game.Until(() => Application.loadedLevelName == "MainScene");
		}
	}

	[Theory]
	[InlineData(1u, "您的金币不足，请冲值或前往低倍率房间")]
	[InlineData(2u, "您的金币充足，请前往高倍率房间继续游戏")]
	public void KickShowsReason(uint reason, string text)
	{
		using (TestGame game = Lobby())
		{
			// The kick message carries this player's account id, followed by the reason code the
			// row supplies.
			ByteWriteStream w = GameServer.Msg(MSG_ENUM.GAME2CLIENT_KICK_PLAYER, Net.msInstance.GetAccID());
			w.Write(reason);
			// Sends straight through the account's session under the server lock, skipping any
			// server logic.
			lock (game.mServer.mLock) game.mServer.mAccounts["alice1"].mSession.Send(w.PitchData());
			game.Until(() => game.Dialog == text);
		}
	}

	[Fact]
	public void PersonalRoomsListAndSearch()
	{
		using (TestGame game = Lobby())
		using (TcpClient bot = Bot(game, ""))
		{
			Panel(game, 106);
			game.Until(() => Shown<PersonalRoomItem>() != null);
			// The bot sits alone at its table, so the item shows 1 of 3 players.
			Assert.Equal("1/3", Shown<PersonalRoomItem>().mRoomPlayerNum.text);
			// OnRoomIdValueChange is called by hand after typing, because it is what switches the
			// button to the find sprite.
			Do(game, "type PersonalRoomUI.mRoomId 999", "click PersonalRoomUI.OnRoomIdValueChange", "click PersonalRoomUI.OnFindRoom");
			Assert.Equal("Friend_Text_find", Shown<PersonalRoomUI>().mFindroomBtn.spriteName);
			Says(game, "没有该房间！");
			Do(game, "type PersonalRoomUI.mRoomId 1001", "click PersonalRoomUI.OnFindRoom");
			// Two frames let the list rebuild with the search result before it is read. 1001 is
			// the id of the bot's table.
			game.Frames(2);
			Assert.Equal("1001", Shown<PersonalRoomItem>().mRoomId.text);
		}
	}

	[Fact]
	public void CreatePersonalRoomWithTypeBaseAndPassword()
	{
		using (TestGame game = Lobby())
		{
			game.Do("click UIManage.OnOpenPersonalRoom");
			game.Until(() => Shown<PersonalRoomUI>() != null);
			// Opening the personal panel without entering room 106 first means the server refuses
			// creation.
			Do(game, "click PersonalRoomUI.OnCreatRoom", "click PersonalRoomCreate.OnCreate");
			Says(game, "还没有进入私人游戏中, 不能创建相应的私人房间");
			game.Do("click UIManage.OnOffPersonalRoom");
			Panel(game, 106);
			// A base of 1000 is more than the default balance allows for this table type.
			Do(game, "click PersonalRoomUI.OnCreatRoom", "type PersonalRoomCreate.mBase 1000", "click PersonalRoomCreate.OnCreate");
			Says(game, "您的金币数量太少， 不能创建此种类型的房间");
			Do(game, "click PersonalRoomUI.OnCreatRoom", "type PersonalRoomCreate.mFiveJing on", "type PersonalRoomCreate.mBase 100",
				"type PersonalRoomCreate.mPassword pw", "click PersonalRoomCreate.OnCreate");
			Table(game);
			Assert.Equal(1u, GameManager.MainPlayer.GameType);
			// The server stores the password on the table with the id the client was seated at.
			Assert.Equal("pw", game.mServer.mRoomTables[GameManager.MainPlayer.TableId].mPassword);
		}
	}

	[Fact]
	public void EnterLockedPersonalRoomWithPassword()
	{
		using (TestGame game = Lobby())
		using (TcpClient bot = Bot(game, "abc"))
		{
			Panel(game, 106);
			game.Until(() => Shown<PersonalRoomItem>() != null);
			// The first try sends no password, the second a wrong one, and only the third enters.
			Do(game, "click PersonalRoomItem.OnClick", "click PersonalPasswordInput.OnEnterRoom");
			Says(game, "房间有密码，请输入房间密码");
			Do(game, "click PersonalRoomItem.OnClick", "type PersonalPasswordInput.mPassword xyz", "click PersonalPasswordInput.OnEnterRoom");
			Says(game, "密码不正确，请确认后再次进入");
			Do(game, "click PersonalRoomItem.OnClick", "type PersonalPasswordInput.mPassword abc", "click PersonalPasswordInput.OnEnterRoom");
			Table(game);
			Assert.Equal(1001u, GameManager.MainPlayer.TableId);
		}
	}

	[Fact]
	public void QuickMatchEntersAndEnds()
	{
		// matchtime=1 makes the quick match end with no hands played.
		using (TestGame game = Lobby("matchtime=1"))
		{
			Panel(game, 105);
			game.Do("click MatchRoomUI.OnWidgetClick 8");
			Table(game);
			game.Until(() => game.Dialog == "比赛已结束，您完成0局");
		}
	}

	[Fact]
	public void MatchSignUpWithdrawEnterAndResult()
	{
		// The deck setting fixes the deal, so the one hand played below ends with a win worth 20
		// points.
		using (TestGame game = Lobby("matchtime=4", "deck=0,1,2,5,6,7,10,11,12,15,16,17,20,21,22,30,31,32,35,36,37,45,46,47,100,101"))
		{
			Panel(game, 105);
			// The fee is taken on entering, not on signing up. That is why the balance drops to
			// 19000 only in the table.
			Assert.Equal("报名条件：1000金币（入场后扣除）", Shown<MatchRoomUI>().mMatchNeedFee.text);
			Assert.Equal("20~21点比赛", Shown<MatchRoomUI>().mTime[0].text);
			// Each step starts with the widget digit to click, followed by the expected dialog:
			// withdraw before signing up, sign up, then sign up again.
			foreach (string step in new string[] { "2未申请比赛，不能退赛！", "1报名比赛成功！", "1申请失败重复报名！" })
			{
				game.Do("click MatchRoomUI.OnWidgetClick " + step[0]);
				Says(game, step.Substring(1));
			}
			Assert.Equal("参与比赛", Shown<MatchRoomUI>().SignUpLabel.text);
			game.Do("click MatchRoomUI.OnWidgetClick 2");
			Table(game);
			Assert.Equal(19000u, GameManager.msPlayerData.GetPlayerInfo().dwGameMoney);
			game.Until(() => Shown<MatchTableUI>() != null && Shown<MatchTableUI>().mMatch.activeSelf);
			Assert.Equal("0/10", Shown<MatchTableUI>().mInfo[2].text);
			// Leaves the match table and enters it again. The second entry must not charge the fee
			// a second time.
			game.Do("click TableMenuMange.OnWidgetClick 1");
			Panel(game, 105);
			game.Do("click MatchRoomUI.OnWidgetClick 2");
			Table(game);
			Assert.Equal(19000u, GameManager.msPlayerData.GetPlayerInfo().dwGameMoney);
			game.Until(() => Shown<MainPlayerTableUI>() != null);
			game.Do("click MainPlayerTableUI.OnReadyClick");
			game.Until(() => Shown<HuPanel>() != null);
			game.Do("click HuPanel.OnAcceptClick");
			// The match ends after one of its ten hands with 20 points.
			game.Until(() => game.Dialog == "比赛已结束，您完成1/10局。您获得积分为20。");
		}
	}
}
