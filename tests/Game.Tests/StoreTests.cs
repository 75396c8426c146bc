/*
 * Checks the main-scene panels against a GameServer run in-process: the rank list, shop purchases,
 * ticket exchanges, daily rewards, notices and sharing. Each test builds its own TestGame, drives
 * the UI with typed and clicked commands, and waits with Until or See for client state or screen
 * text to change. Player registers "ann", edits that account on the server under mLock, and boots
 * the game again so the client loads the edited values. Server-side results are read back from
 * mAccounts and mExchanges.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;
using RS = GameRewardData.RewardState;

public class StoreTests
{
	// The game's WWW reaches the notice page through http_proxy, which the server stand-in serves;
	// it is set for the whole test run, before the first WWW.
	[ModuleInitializer]
	internal static void UseNoticeProxy()
	{
		// Binding port 0 lets the OS pick a free loopback port; reading it from LocalEndpoint and
		// then stopping the listener leaves a port number for the proxy address that was free when
		// picked.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port);
		free.Stop();
	}

	static GameServer.Account Ann(TestGame game)
	{
		// Reads ann's account under the server's lock.
		lock (game.mServer.mLock) return game.mServer.mAccounts["ann"];
	}

	static GameRewardData.RewardInfo Reward(int type)
	{
		return GameManager.RewardData.GetRewardInfo(type);
	}

	static PlayerInfoData Me
	{
		get { return GameManager.msPlayerData.GetPlayerInfo(); }
	}

	/// <summary>Registers, lets the test set the account on the server, and logs in again.</summary>
	static TestGame Player(Action<GameServer.Account> set, params string[] settings)
	{
		TestGame game = new TestGame(settings);
		game.Register("ann", "abc");
		// set runs after Register has created the account and before Start reboots, so the login
		// that Start triggers loads the edited values; this lock nests with the one taken inside
		// Ann, which Monitor locks allow on the same thread.
		lock (game.mServer.mLock) set(Ann(game));
		game.Start();
		game.Until(() => Application.loadedLevelName == "MainScene");
		return game;
	}

	[Fact]
	public void RankShowsAccountsByMoneyAndOwnRow()
	{
		using (TestGame game = new TestGame())
		{
			// Two accounts go straight into mAccounts, one richer and one poorer than ann's
			// starting 20000 coins, so ann's own row must fall between them.
			foreach (var (id, money) in new[] { (90001u, 50000u), (90002u, 5000u) })
			{
				GameServer.Account other = new GameServer.Account { mName = "p" + id };
				other.mInfo.dwAccID = id;
				other.mInfo.strNicName = other.mName;
				other.mInfo.dwGameMoney = money;
				game.mServer.mAccounts[other.mName] = other;
			}
			game.Register("ann", "abc");
			game.Do("click UIManage.OnRankPanel");
			// GetSelfLevel(0) reaching 1 marks the list as loaded; rows are zero-based, so ann is
			// item 1, and the self row shows Rank_2.
			game.Until(() => GameManager.Leaderboard.GetSelfLevel(0) == 1);
			game.See("friendItem000/mName: p90001");
			game.See("friendItem001/mName: ann");
			game.See("friendItem002/mName: p90002");
			RankMoneyItem self = Engine.FindAll<RankMoneyItem>().Single(r => r.name == "0selfItem");
			Assert.Equal("Rank_2", self.mRankImage.spriteName);
			// The self row shows ann's coins in units of ten thousand with one decimal: 20000 /
			// 10000 = 2.0.
			Assert.Equal("金币：2.0万", self.mMoney.text);
		}
	}

	[Fact]
	public void BuyingACoinPackOrItemPaysNothing()
	{
		using (TestGame game = new TestGame())
		{
			game.Register("ann", "abc");
			game.Do("click UIManage.OnShopPanel");
			game.Do("click StorePanelUI.OnWidgetClick 0");
			// Each request string is checked right after its click, since msLastRequest holds only
			// the latest one.
			Assert.Equal("Money-138000-6", UnityInteractive.msLastRequest);
			game.Do("click StorePanelUI.OnWidgetClick 11");
			Assert.Equal("Doublecard-24-6", UnityInteractive.msLastRequest);
			// Twenty ticks pass, and money still at the starting 20000 shows that neither purchase
			// was credited.
			game.Frames(20);
			Assert.Equal(20000u, Me.dwGameMoney);
		}
	}

	[Fact]
	public void ExchangeNeedsBoundPhoneAndTickets()
	{
		using (TestGame game = new TestGame("tickets=1000"))
		{
			game.Register("ann", "abc");
			game.Do("click StorePanelUI.OnWidgetClick 16");
			// With dwIsBound still 0, the exchange is refused before anything reaches the server.
			Assert.Equal("您尚未绑定手机，请绑定后兑换", game.Dialog);
			// The server account is marked bound, and Start boots the game again; Until waits for
			// both the scene and the reloaded flag.
			Ann(game).mInfo.dwIsBound = 1;
			game.Start();
			game.Until(() => Application.loadedLevelName == "MainScene" && Me.dwIsBound == 1);
			game.Do("click StorePanelUI.OnWidgetClick 17");
			// Item 17 is refused with 1000 tickets in hand, while item 16 goes through: tickets
			// fall from 1000 to 600, so item 16 costs 400.
			Assert.Equal("您的奖券不足，不能兑换", game.Dialog);
			game.Do("click StorePanelUI.OnWidgetClick 16");
			game.Until(() => game.Dialog == "您的兑换申请将在1-3个工作日内处理，请耐心等候！谢谢！");
			game.Until(() => Me.dwGoldMoney == 600);
			Assert.Equal(new[] { "ann: 兑换10元话费" }, game.mServer.mExchanges);
		}
	}

	// RewardCommitUI.Show has no caller in the code; the test opens the form as that caller would.
	[Theory]
	[InlineData(0u, 5000u, "为了保障您的账户安全，请绑定手机后进行兑换")]
	[InlineData(1u, 1000u, "您的奖券不足，请勿进行不当操作")]
	[InlineData(1u, 5000u, "您的兑换申请将在1-3个工作日内处理，请耐心等候！谢谢！")]
	public void ClaimFormSendsPhoneAndServerChecks(uint bound, uint tickets, string answer)
	{
		// The three rows cover unbound, bound with too few tickets, and bound with enough; Player
		// sets both values before the login.
		using (TestGame game = Player(a => { a.mInfo.dwIsBound = bound; a.mInfo.dwGoldMoney = tickets; }))
		{
			RewardCommitUI form = Engine.Find<RewardCommitUI>();
			form.Show(1, "兑换30元话费");
			game.Do("click RewardCommitUI.OnSubmit");
			// An empty phone number is caught by the form before any request is sent.
			Assert.Equal("手机号不能为空", game.Dialog);
			game.Do("type RewardCommitUI.mEmail 13800138000");
			game.Do("click RewardCommitUI.OnSubmit");
			game.Until(() => game.Dialog == answer);
			// Only the accepted row adds an exchange, recorded with the typed phone number after
			// the title; the two refused rows must add none.
			Assert.Equal(answer.StartsWith("您的兑换") ? 1 : 0, game.mServer.mExchanges.Count(e => e == "ann: 兑换30元话费13800138000"));
		}
	}

	[Fact]
	public void PlayTimeRewardIsClaimedAndMovesToNextTarget()
	{
		// 700 shows as 11 minutes, which matches 700 / 60 truncated, and that passes the 10-minute
		// target.
		using (TestGame game = Player(a => a.mInfo.dwDayGameTime = 700))
		{
			game.Do("click UIManage.OnRewardPanel");
			game.See("获得1000金币 - 累计游戏时间(11/10分钟)");
			game.Do("click RewardUI.OnClickGetButton 0");
			// The claim adds 1000 to 20000; the item then shows the next target of 30 minutes, and
			// since 11 is below 30, the state is RS_PROCESS.
			game.Until(() => Me.dwGameMoney == 21000);
			game.See("获得2000金币 - 累计游戏时间(11/30分钟)");
			Assert.Equal(RS.RS_PROCESS, Reward(0).mState);
		}
	}

	[Fact]
	public void WinRewardsAreClaimedInTurnAndAClaimNotDueIsRefused()
	{
		using (TestGame game = Player(a => a.mInfo.dwDayWinNum = 12))
		{
			game.Do("click UIManage.OnRewardPanel");
			game.Do("click RewardUI.OnClickGetButton 1");
			// With 12 wins, the first claim moves mDestNum on to 10 but leaves RS_MAYGET, because
			// 12 already reaches 10; the second claim makes it RS_HAVEGET.
			game.Until(() => Reward(1).mDestNum == 10);
			Assert.Equal(RS.RS_MAYGET, Reward(1).mState);
			game.Do("click RewardUI.OnClickGetButton 1");
			game.Until(() => Reward(1).mState == RS.RS_HAVEGET);
			// The two claims took money from 20000 to 24000, and the finished item is hidden.
			Assert.Equal(24000u, Me.dwGameMoney);
			Assert.False(Engine.Find<RewardUI>().mRewardItems[1].gameObject.activeSelf);
			// Table time the server has not counted: the claim is refused and the state set back.
			for (int i = 0; i < 600; ++i) GameManager.msPlayerData.AddGameTime(1.5f);
			Assert.Equal(RS.RS_MAYGET, Reward(0).mState);
			game.Do("click RewardUI.OnClickGetButton 0");
			game.Until(() => Reward(0).mState == RS.RS_PROCESS);
			Assert.Equal(24000u, Me.dwGameMoney);
		}
	}

	[Fact]
	public void NoticePanelShowsServerNoticesAndLoginRewardOnceADay()
	{
		using (TestGame game = new TestGame())
		{
			game.Register("ann", "abc");
			// The first login shows the server's notices and the day-one reward; widget 1 claims
			// it, taking money from 20000 to 21000.
			game.See("mNotifyLabel: 新版本上线 | 1三精、五精玩法全新开放 | 2每日登录可领取金币 | ---------------------------- | \n | 奖券兑换");
			NotifyPanelUI panel = Engine.Find<NotifyPanelUI>();
			game.Until(() => panel.mReceivbutton[0].activeSelf);
			Assert.Equal("Notice_bg_receive_1", panel.mRewardSprite[0].spriteName);
			game.Do("click NotifyPanelUI.OnWidgetClick 1");
			game.Until(() => Me.dwGameMoney == 21000);
			// After a reboot on the same day, day 1 is already claimed: receive button 1 shows and
			// item 0's sprite turns to Notice_bg_receive_0.
			game.Start();
			game.Until(() => Application.loadedLevelName == "MainScene");
			game.Do("click UIManage.OnNoticePanel");
			game.Until(() => GameManager.msSystemData.GetLoginDay() == 1);
			panel = Engine.Find<NotifyPanelUI>();
			Assert.True(panel.mReceivbutton[1].activeSelf);
			Assert.Equal("Notice_bg_receive_0", panel.mRewardSprite[0].spriteName);
			// Backdating mLoginClaimed by a day makes the next login count as day 2, whose claim
			// takes money from 21000 to 23000.
			Ann(game).mLoginClaimed = DateTime.Today.AddDays(-1);
			game.Start();
			game.Until(() => Application.loadedLevelName == "MainScene" && GameManager.msSystemData.IsMayGet());
			Assert.Equal(2, GameManager.msSystemData.GetLoginDay());
			game.Do("click UIManage.OnNoticePanel");
			game.Do("click NotifyPanelUI.OnWidgetClick 1");
			game.Until(() => Me.dwGameMoney == 23000);
		}
	}

	[Fact]
	public void WebNoticeBoardShowsPageAndDetail()
	{
		using (TestGame game = new TestGame())
		{
			// There is no Register here: the board is read on the login scene, through the
			// http_proxy set in UseNoticeProxy.
			game.See("mItem2/mTitle: 停机维护");
			NoticeInfo board = Engine.Find<NoticeInfo>();
			Assert.Equal("Lg_Noti_maint", board.mItem[2].mIcon.spriteName);
			// Widget 0 opens the detail panel with its time and body lines, and OnNoticeBack hides
			// it again.
			game.Do("click NoticeInfo.OnWidgetClick 0");
			Assert.True(board.mNotcieShowPanel.activeSelf);
			Assert.Equal("发布时间：2026/12/01", board.mTime.text);
			Assert.Equal(new[] { "三精、五精玩法全新开放", "每日登录可领取金币" }, board.mContent.lines);
			game.Do("click NoticeInfo.OnNoticeBack");
			Assert.False(board.mNotcieShowPanel.activeSelf);
		}
	}

	// A notice file's line is type-time-title-lines; the page says status 2 when the file cannot be read.
	[Theory]
	[InlineData("1-2026/12/10-新增玩法-单别开放#双别开放")]
	[InlineData(null)]
	public void NoticePageFormatAndErrorStatus(string line)
	{
		// Each run gets a fresh file name; the null row never writes the file, so the page cannot
		// read it.
		string file = Path.Combine(Path.GetTempPath(), "notices-" + Guid.NewGuid().ToString("N"));
		if (line != null) File.WriteAllText(file, line + "\n");
		using (TestGame game = new TestGame("notices=" + file))
		{
			if (line == null) game.Until(() => game.Dialog == "您的网络环境异常，请稍候重试");
			else game.See("mItem0/mTitle: 新增玩法");
		}
	}

	[Fact]
	public void ShareIsRecordedOnTheServer()
	{
		using (TestGame game = new TestGame())
		{
			game.Register("ann", "abc");
			// A few frames pass after Register before the share click, then the test waits for the
			// server account's mShared flag.
			game.Frames(5);
			game.Do("click Share.OnClick");
			game.Until(() => Ann(game).mShared);
		}
	}
}
