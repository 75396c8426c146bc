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
		game.Until(() => Shown<RoomMgr>() != null);
		return game;
	}

	/// <summary>The shown component of that type, or null.</summary>
	static T Shown<T>() where T : Component
	{
		return Engine.FindAll<T>().Find(c => c.gameObject.activeInHierarchy);
	}

	static void Table(TestGame game)
	{
		game.Until(() => Application.loadedLevelName == "TableScene");
	}

	static UIManage Manage
	{
		get { return Shown<UIManage>(); }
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
			Assert.Equal("0", Shown<RoomMgr>().mBigRoomPlayerNum[0].text);
			game.Do("click RoomMgr.OnWidgetClick 101");
			Assert.Equal("0人在线", Shown<RoomMgr>().mSmallRoomPlayerNum[1].text);
			Assert.Equal("5万金币以上", Shown<RoomMgr>().mSmallRoomPlayerNum[5].text);
			game.Do("click RoomMgr.OnWidgetClick 1");
			game.Until(() => GameManager.msRoomData.GetRoomPlayernum(101) == 1);
		}
	}

	[Fact]
	public void EnterRoomShowsItsTablesOrRefuses()
	{
		using (TestGame game = Lobby("closed=103"))
		{
			game.Do("click RoomMgr.OnWidgetClick 102");
			Assert.Equal("Smallroom_5j", Shown<RoomMgr>().mSmallRoomname.spriteName);
			Assert.Equal(102u, GameManager.msRoomData.GetCurrentRoomId());
			game.Do("click RoomMgr.OnBackRoom");
			game.Do("click RoomMgr.OnWidgetClick 103");
			game.Until(() => game.Dialog == "即将开放，敬请期待");
			Assert.Equal(100u, GameManager.msRoomData.GetCurrentRoomId());
			Assert.True(Shown<RoomMgr>().mBigroom.activeSelf);
		}
	}

	[Fact]
	public void EnterTableSeatsOrOffersStore()
	{
		using (TestGame game = Lobby())
		{
			game.Do("click RoomMgr.OnWidgetClick 102");
			game.Do("click RoomMgr.OnWidgetClick 2");
			Assert.Equal("本房间最少需要5万金币,您的金币不足，请冲值", game.Dialog);
			game.Do("click MessageBox.OnOkClick");
			game.Until(() => Manage.mShopPanel.activeSelf);
			game.Do("click UIManage.OnShopBack");
			game.Until(() => Shown<RoomMgr>() != null);
			game.Do("click RoomMgr.OnWidgetClick 102");
			game.Do("click RoomMgr.OnWidgetClick 1");
			Table(game);
			Assert.Equal(100u, GameManager.MainPlayer.BaseMoney);
			Assert.Equal(1001u, GameManager.MainPlayer.TableId);
		}
	}

	[Theory]
	[InlineData("3000", 10u)]
	[InlineData("20000", 100u)]
	[InlineData("60000", 1000u)]
	public void QuickStartPicksRoomNearestFiftyBases(string money, uint baseMoney)
	{
		using (TestGame game = Lobby("money=" + money))
		{
			game.Do("click RoomMgr.OnWidgetClick 30");
			Table(game);
			Assert.Equal(baseMoney, GameManager.MainPlayer.BaseMoney);
		}
	}

	[Fact]
	public void QuickStartWithTooLittleMoneyOffersStore()
	{
		using (TestGame game = Lobby("money=500", "relief=0"))
		{
			game.Do("click RoomMgr.OnWidgetClick 30");
			Assert.Equal("您的金币不足，没有找到合适的房间,请冲值", game.Dialog);
		}
	}

	[Fact]
	public void ReliefNoticeShowsOnceInLobby()
	{
		using (TestGame game = Lobby("money=500"))
		{
			game.Until(() => game.Dialog == "您的金币数量过少，已面临破产，系统第1次提供您2000金币的救济，每日最多4次，请充值以保持游戏的流畅");
			Assert.Equal(2500u, GameManager.msPlayerData.GetPlayerInfo().dwGameMoney);
		}
	}

	[Fact]
	public void TableErrorAndLeaveRoomReturnToLobby()
	{
		using (TestGame game = Lobby("money=60000"))
		{
			game.Do("click RoomMgr.OnWidgetClick 101");
			game.Do("click RoomMgr.OnWidgetClick 0");
			game.Until(() => game.Dialog == "您的金币大于房间的最大金币限制，请选择更高级的房间");
			game.Do("click MessageBox.OnOkClick");
			Assert.Equal(100u, GameManager.msRoomData.GetCurrentRoomId());
			game.Do("click RoomMgr.OnWidgetClick 101");
			game.Do("click RoomMgr.OnWidgetClick 1");
			Table(game);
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
			GameServer.Account a = game.mServer.mAccounts["alice1"];
			ByteWriteStream w = GameServer.Msg(MSG_ENUM.GAME2CLIENT_KICK_PLAYER, a.mInfo.dwAccID);
			w.Write(reason);
			lock (game.mServer.mLock) a.mSession.Send(w.PitchData());
			game.Until(() => game.Dialog == text);
		}
	}

	[Theory]
	[InlineData(21u, "密码不正确，请确认后再次进入")]
	[InlineData(17u, "您的金币数量太少， 不能创建此种类型的房间")]
	[InlineData(23u, "进入房间失败")]
	public void TableErrorTexts(uint code, string text)
	{
		Assert.Equal(text, new ErrorCodeText().GetTableError(code));
	}

	[Fact]
	public void PersonalRoomsListRefreshAndSearch()
	{
		using (TestGame game = Lobby())
		using (TcpClient bot = Bot(game, ""))
		{
			Panel(game, 106);
			game.Until(() => Shown<PersonalRoomItem>() != null);
			Assert.Equal("1/3", Shown<PersonalRoomItem>().mRoomPlayerNum.text);
			game.Do("type PersonalRoomUI.mRoomId 999");
			game.Do("click PersonalRoomUI.OnRoomIdValueChange");
			Assert.Equal("Friend_Text_find", Shown<PersonalRoomUI>().mFindroomBtn.spriteName);
			game.Do("click PersonalRoomUI.OnFindRoom");
			Assert.Equal("没有该房间！", game.Dialog);
			game.Do("click MessageBox.OnOkClick");
			game.Do("type PersonalRoomUI.mRoomId 1001");
			game.Do("click PersonalRoomUI.OnFindRoom");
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
			game.Until(() => Manage.mPersonalRoom.activeSelf);
			game.Do("click PersonalRoomUI.OnCreatRoom");
			game.Do("click PersonalRoomCreate.OnCreate");
			Assert.Equal("还没有进入私人游戏中, 不能创建相应的私人房间", game.Dialog);
			game.Do("click MessageBox.OnOkClick");
			game.Do("click UIManage.OnOffPersonalRoom");
			game.Until(() => Shown<RoomMgr>() != null);
			Panel(game, 106);
			game.Do("click PersonalRoomUI.OnCreatRoom");
			game.Do("type PersonalRoomCreate.mBase 1000");
			game.Do("click PersonalRoomCreate.OnCreate");
			game.Until(() => game.Dialog == "您的金币数量太少， 不能创建此种类型的房间");
			game.Do("click MessageBox.OnOkClick");
			game.Do("click PersonalRoomUI.OnCreatRoom");
			game.Do("type PersonalRoomCreate.mFiveJing on");
			game.Do("type PersonalRoomCreate.mBase 100");
			game.Do("type PersonalRoomCreate.mPassword pw");
			game.Do("click PersonalRoomCreate.OnCreate");
			Table(game);
			Assert.Equal(1u, GameManager.MainPlayer.GameType);
			Assert.Equal("pw", game.mServer.mTables[GameManager.MainPlayer.TableId].mPassword);
		}
	}

	[Fact]
	public void CreateNeedsFiveHundred()
	{
		using (TestGame game = Lobby("money=400", "relief=0"))
		{
			Panel(game, 106);
			game.Do("click PersonalRoomUI.OnCreatRoom");
			Assert.Equal("您的金币不足500，请充值", game.Dialog);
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
			game.Do("click PersonalRoomItem.OnClick");
			game.Do("click PersonalPasswordInput.OnEnterRoom");
			Assert.Equal("房间有密码，请输入房间密码", game.Dialog);
			game.Do("click MessageBox.OnOkClick");
			game.Do("click PersonalRoomItem.OnClick");
			game.Do("type PersonalPasswordInput.mPassword xyz");
			game.Do("click PersonalPasswordInput.OnEnterRoom");
			game.Until(() => game.Dialog == "密码不正确，请确认后再次进入");
			game.Do("click MessageBox.OnOkClick");
			game.Do("click PersonalRoomItem.OnClick");
			game.Do("type PersonalPasswordInput.mPassword abc");
			game.Do("click PersonalPasswordInput.OnEnterRoom");
			Table(game);
			Assert.Equal(1001u, GameManager.MainPlayer.TableId);
		}
	}

	[Fact]
	public void MatchPanelSignUpWithdrawAndEnter()
	{
		using (TestGame game = Lobby())
		{
			Panel(game, 105);
			MatchRoomUI ui = Shown<MatchRoomUI>();
			Assert.Equal("报名条件：1000金币（入场后扣除）", ui.mMatchNeedFee.text);
			Assert.Equal("20~21点比赛", ui.mTime[0].text);
			Assert.Equal("报名比赛", ui.SignUpLabel.text);
			game.Do("click MatchRoomUI.OnWidgetClick 1");
			game.Until(() => game.Dialog == "报名比赛成功！");
			game.Do("click MatchRoomUI.OnWidgetClick 1");
			game.Until(() => game.Dialog == "申请失败重复报名！");
			game.Do("click MatchRoomUI.OnWidgetClick 2");
			game.Until(() => game.Dialog == "申请退赛成功！");
			game.Do("click MatchRoomUI.OnWidgetClick 2");
			game.Until(() => game.Dialog == "未申请比赛，不能退赛！");
			game.Do("click MatchRoomUI.OnWidgetClick 1");
			game.Until(() => game.Dialog == "报名比赛成功！");
			game.Do("click UIManage.OnOffMatchRoom");
			game.Until(() => Shown<RoomMgr>() != null);
			Panel(game, 105);
			game.Until(() => ui.SignUpLabel.text == "参与比赛");
			game.Do("click MatchRoomUI.OnWidgetClick 2");
			Table(game);
			Assert.Equal(19000u, GameManager.msPlayerData.GetPlayerInfo().dwGameMoney);
		}
	}

	[Theory]
	[InlineData("closed", "申请失败，比赛已关闭！")]
	[InlineData("started", "申请失败，比赛已经开始！")]
	public void SignUpRefusedByMatchState(string state, string text)
	{
		using (TestGame game = Lobby("match=" + state))
		{
			Panel(game, 105);
			game.Do("click MatchRoomUI.OnWidgetClick 1");
			game.Until(() => game.Dialog == text);
		}
	}

	[Fact]
	public void QuickMatchEntersAndEnds()
	{
		using (TestGame game = Lobby("matchtime=1"))
		{
			Panel(game, 105);
			game.Do("click MatchRoomUI.OnWidgetClick 8");
			Table(game);
			game.Until(() => game.Dialog == "比赛已结束，您完成0局");
		}
	}

	[Fact]
	public void MatchTableShowsStatusAndResult()
	{
		using (TestGame game = Lobby("matchtime=1"))
		{
			Panel(game, 105);
			game.Do("click MatchRoomUI.OnWidgetClick 1");
			game.Until(() => game.Dialog == "报名比赛成功！");
			game.Do("click UIManage.OnOffMatchRoom");
			game.Until(() => Shown<RoomMgr>() != null);
			Panel(game, 105);
			game.Until(() => Shown<MatchRoomUI>().SignUpLabel.text == "参与比赛");
			game.Do("click MatchRoomUI.OnWidgetClick 2");
			Table(game);
			game.Until(() => Shown<MatchTableUI>() != null && Shown<MatchTableUI>().mMatch.activeSelf);
			Assert.Equal("0/10", Shown<MatchTableUI>().mInfo[2].text);
			game.Until(() => game.Dialog == "比赛已结束，您完成0/10局。您获得积分为0。");
		}
	}
}
