/*
 * Tests single behaviours of the game one at a time, each by building the game part it lives in.
 * Some go through a registered lobby; others build a component directly with SceneBuilder and
 * drive it through GameManager. Lobby gives each run a fresh account name, and Holder with Build
 * lets a test wire components before they become active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Small slips in the game's code, each tested through the part of the game where it shows.</summary>
public class SlipsTests
{
	static TestGame Lobby(params string[] settings)
	{
		TestGame game = new TestGame(settings);
		// The five-character suffix taken from a GUID gives each test its own account name, so
		// registrations do not clash with a name already taken.
		game.Register("slip" + Guid.NewGuid().ToString("N").Substring(0, 5), "abc");
		return game;
	}

	/// <summary>Builds a scene object as the host does, hidden until the test has set it up.</summary>
	static T Build<T>(GameObject holder, params Type[] more) where T : Component
	{
		List<Type> types = new List<Type> { typeof(T) };
		types.AddRange(more);
		// Creates an object holding T plus any extra component types under the holder, and returns
		// its T.
		return SceneBuilder.Create(holder, typeof(T).Name, types.ToArray(), 0).GetComponent<T>();
	}

	static GameObject Holder()
	{
		GameObject holder = new GameObject("holder");
		// The holder starts inactive, so built components wait to activate until the test calls
		// SetActive(true).
		holder.SetActive(false);
		return holder;
	}

	[Fact]
	public void LogOutCancelKeepsFriendList()
	{
		using (TestGame game = Lobby())
		{
			GameManager.Friend.AddFriend(new FriendInfo { PlayerId = 7, PlayerName = "ann" });
			game.Do("click PlayerInfoUI.OnWidgetClick 1");
			Assert.Equal("返回登录界面", game.Dialog);
			game.Do("click MessageBox.OnCancelClick");
			// Cancelling the log-out dialog must leave the one added friend in place.
			Assert.Single(GameManager.Friend.GetFriendInfos());
		}
	}

	[Fact]
	public void HeldEscapeAsksOnce()
	{
		using (TestGame game = Lobby())
		{
			Engine.HoldKey(KeyCode.Escape, true);
			// Escape is held down for three frames but must raise the exit dialog just once.
			game.Frames(3);
			Assert.Equal("您确定退出游戏吗？", game.Dialog);
			game.Do("click MessageBox.OnCancelClick");
			game.Frames(3);
			Engine.HoldKey(KeyCode.Escape, false);
			// After cancelling, more frames with the key still held must not raise the dialog
			// again.
			Assert.Null(game.Dialog);
		}
	}

	[Theory]
	[InlineData(typeof(PhoneBound))]
	[InlineData(typeof(PhoneUnbound))]
	public void PhoneCodeEmptyAsksForCode(Type panel)
	{
		using (TestGame game = Lobby())
		{
			// Builds the phone panel on its own, so the empty-code check runs with no code ever
			// requested.
			SceneBuilder.Create(null, panel.Name, new Type[] { panel }, 0);
			game.Do("type " + panel.Name + ".mPhoneNum 13800138000");
			game.Do("click " + panel.Name + ".OnBound");
			Assert.Equal("手机号或验证码不能为空", game.Dialog);
		}
	}

	[Fact]
	public void NoticeBoardFallsBackToServerNotices()
	{
		// With web=off, the board must fill its first item from the notices the server sends.
		using (TestGame game = Lobby("web=off"))
		{
			NoticeInfo notice = Build<NoticeInfo>(null);
			game.Until(() => notice.mItem[0].mTitle.text == "新版本上线");
		}
	}

	[Fact]
	public void RewardPanelFollowsServerStates()
	{
		using (TestGame game = Lobby())
		{
			GameObject holder = Holder();
			RewardUI ui = Build<RewardUI>(holder);
			holder.SetActive(true);
			RewardItem win = ui.mRewardItems[1];
			// A target of 10,000,000 hides the win item. A target of 3 with a 100-coin reward
			// shows it.
			GameManager.RewardData.SetDestData(GameRewardData.RewardType.RT_WIN, new RewardDestData { mDestNum = 10000000 });
			Assert.False(win.gameObject.activeSelf);
			GameManager.RewardData.SetDestData(GameRewardData.RewardType.RT_WIN, new RewardDestData { mDestNum = 3, mMoney = 100 });
			Assert.True(win.gameObject.activeSelf);
			// Updating the state of reward id 1 rewrites the win item's label with the new target
			// 5 and reward 200.
			GameManager.RewardData.UpdateRewardState(new List<RewardInitStatus> { new RewardInitStatus { id = 1, dest = 5, money = 200 } });
			Assert.Equal("获得200金币 - 获胜0/5局", win.mLabel.text);
		}
	}

	[Fact]
	public void NoticeOpensOnceADayAcrossNewYear()
	{
		using (TestGame game = Lobby())
		{
			// Sets a stored notice day. The first reload after that opens the notice, and the next
			// one in the same run does not.
			GameManager.msRoomData.mShowNotifyDay = 366;
			Assert.True(Reload(game).mNoticePanel.activeSelf);
			Assert.False(Reload(game).mNoticePanel.activeSelf);
		}
	}

	static UIManage Reload(TestGame game)
	{
		UIManage old = (UIManage)Program.Find("UIManage");
		Application.LoadLevel("MainScene");
		// LoadLevel swaps UIManage out, so the test polls until Program.Find returns a new
		// instance rather than the old one.
		game.Until(() => Program.Find("UIManage") != old);
		return (UIManage)Program.Find("UIManage");
	}

	[Fact]
	public void MatchTableErrorShowsItsText()
	{
		using (TestGame game = Lobby())
		{
			// Table error 1004 must produce its own dialog text.
			GameManager.msRoomData.OnTableError(1004);
			Assert.Equal("人数不足，比赛已取消", game.Dialog);
		}
	}

	[Fact]
	public void MatchPanelOpensWithNoMatch()
	{
		using (TestGame game = Lobby())
		{
			// An empty match list must still let the match panel open.
			GameManager.msRoomData.SetMatchs(new List<RoomData.MatchInfo>());
			game.Do("click UIManage.OnOpenMatchRoom");
			game.Until(() => ((UIManage)Program.Find("UIManage")).mMatchRoom.activeInHierarchy);
		}
	}

	[Theory]
	[InlineData(500u, "500")]
	[InlineData(25000u, "2.5万")]
	[InlineData(250000000u, "2.5亿")]
	public void TableMoneyLabel(uint money, string text)
	{
		using (TestGame game = Lobby())
		{
			MainPlayerTableUI ui = Build<MainPlayerTableUI>(null);
			GameManager.MainPlayer.GameMoney = money;
			Assert.Equal(text, ui.mMoneyLabel.text);
		}
	}

	[Fact]
	public void HuResultHintsRichPlayer()
	{
		using (TestGame game = Lobby())
		{
			MainPlayerTableUI ui = Build<MainPlayerTableUI>(null);
			GameManager.MainPlayer.GameMoney = 200000;
			// Triggers the hu panel repeatedly, stopping at the first dialog or after 200 calls,
			// and then checks the hint for a balance over 10万.
			for (int i = 0; i < 200 && game.Dialog == null; ++i)
			{
				ui.TriggleQingHuPanel(new QingHu());
			}
			Assert.StartsWith("您的金币数量大于10万", game.Dialog);
		}
	}

	[Fact]
	public void ReadyMarkAndDoubleThroughAHand()
	{
		using (TestGame game = Lobby())
		{
			// Two double cards let the double button appear once the player is seated.
			GameManager.msPlayerData.GetPlayerInfo().dwNumDoublecard = 2;
			AvatarPlayer me = GameManager.MainPlayer;
			me.ClearGameData();
			GameObject holder = Holder();
			PlayerUI seat = Build<PlayerUI>(holder);
			// The ready mark is a separate child built under the seat and hidden, and the seat
			// refers to it through mReady.
			seat.mReady = Build<PlayerReady>(seat.gameObject);
			seat.mReady.gameObject.SetActive(false);
			MainPlayerTableUI table = Build<MainPlayerTableUI>(holder);
			holder.SetActive(true);
			// Seating the main player shows the double button but not the ready mark.
			me.OnPlayerEnterTable(me.PlayerID, "me", 0, 0, 0, 0, 50, 0);
			Assert.True(table.mDoubleBtn.activeSelf);
			Assert.False(seat.mReady.gameObject.activeSelf);
			me.NotifyReady(true);
			Assert.True(seat.mReady.gameObject.activeSelf);
			Assert.True(seat.mDoubleObject.activeSelf);
			// Dealing three cards hides the ready mark. ClearGameData then hides the double
			// marker, and leaving the table keeps the ready mark hidden.
			me.OnSendCards(new byte[] { 0, 5, 10 }, 3, 0);
			Assert.False(seat.mReady.gameObject.activeSelf);
			me.ClearGameData();
			Assert.False(seat.mDoubleObject.activeSelf);
			me.OnPlayerLeaveTable();
			Assert.False(seat.mReady.gameObject.activeSelf);
		}
	}
}
