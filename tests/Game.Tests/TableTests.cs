using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TableTests
{
	// Eight triples and a San pair: a winning hand of 26, dealt to the player (the dealer).
	static readonly int[] Hand = { 0, 1, 2, 5, 6, 7, 10, 11, 12, 15, 16, 17, 20, 21, 22, 30, 31, 32, 35, 36, 37, 45, 46, 47, 100, 101 };

	/// <summary>The deck setting: the player's 26 cards, 50 for the bots, then the first bot's draw, which it discards.</summary>
	static string Deck(int draw)
	{
		return "deck=" + string.Join(",", Hand.Concat(Enumerable.Range(0, 110).Except(Hand).Where(c => c != draw).Take(50)).Append(draw));
	}

	static MainPlayerTableUI UI
	{
		get { return Engine.Find<MainPlayerTableUI>(); }
	}

	/// <summary>Registers, enters room 101 and its first table, and readies (the seats fill with bots, the deal follows).</summary>
	static TestGame Play(params string[] settings)
	{
		return Play(101, settings);
	}

	static TestGame Play(int room, params string[] settings)
	{
		TestGame game = new TestGame(settings);
		game.Register("tabler", "pw1");
		game.Do("click RoomMgr.OnWidgetClick " + room);
		game.Do("click RoomMgr.OnWidgetClick 0");
		game.Until(() => UI != null && UI.gameObject.activeInHierarchy);
		Assert.Equal("tabler", GameManager.PlayerMgr.GetPlayer(0).PlayerName);
		Assert.False(GameManager.sGameFunctionMgr.mProcess.activeSelf);
		game.Do("click MainPlayerTableUI.OnReadyClick");
		game.Until(() => GameManager.MainPlayer.IsInGame);
		return game;
	}

	[Fact]
	public void HandIsDealtPlayedAndWonOnADiscard()
	{
		using (TestGame game = Play(Deck(103)))
		{
			Assert.StartsWith("机器人", GameManager.PlayerMgr.GetPlayer(1).PlayerName);
			Assert.StartsWith("机器人", GameManager.PlayerMgr.GetPlayer(2).PlayerName);
			game.Until(() => UI.mHuCardPanel.gameObject.activeSelf);
			Assert.Equal(Hand, UI.mCardGroupMgr.GetCards());
			game.Do("click HuPanel.OnRefuseClick");
			game.Until(() => UI.mOutCardButton.gameObject.activeSelf);
			game.Do("click MainPlayerTableUI.OnClickResponse 1");
			Assert.Equal("请点击选择要出的牌", game.Dialog);
			game.Do("click MessageBox.OnOkClick");
			game.Do("click CoCardGroupManager.SelectCard 101");
			game.Do("click MainPlayerTableUI.OnClickResponse 1");
			game.Until(() => UI.mHuCardPanel.gameObject.activeSelf);
			Assert.Equal(103, GameManager.TableData.GetCurOutCard());
			Assert.Equal(25, UI.mCardGroupMgr.GetCards().Count);
			game.Do("click HuPanel.OnAcceptClick");
			game.Until(() => UI.mQingHuPanel.gameObject.activeSelf);
			game.See("Info: 放冲");
			game.See("Money: 300");
			Assert.False(GameManager.MainPlayer.IsInGame);
			Assert.Empty(UI.mCardGroupMgr.GetCards());
		}
	}

	[Fact]
	public void DuiOnADiscardIsMeldedAndThePlayerPlays()
	{
		using (TestGame game = Play(Deck(3)))
		{
			game.Until(() => UI.mHuCardPanel.gameObject.activeSelf);
			game.Do("click HuPanel.OnRefuseClick");
			game.Do("click CoCardGroupManager.SelectCard 101");
			game.Until(() => UI.mOutCardButton.gameObject.activeSelf);
			game.Do("click MainPlayerTableUI.OnClickResponse 1");
			game.Until(() => UI.mSelectTongPanel.gameObject.activeSelf);
			Assert.Equal(2, UI.mSelectTongPanel.mGrid.transform.childCount);
			game.Do("click TongPanel.OnClickResponse 0");
			game.Until(() => UI.mOutCardButton.gameObject.activeSelf);
			TongCard dui = GameManager.PlayerMgr.GetPlayer(0).GetTongList().Single();
			Assert.Equal(TongCardType.DUI, dui.mTongType);
			Assert.Equal(3, dui.mCard.Count);
			Assert.Equal(23, UI.mCardGroupMgr.GetCards().Count);
			Assert.Equal(-1, GameManager.TableData.GetCurOutCard());
		}
	}

	[Fact]
	public void AutoPlayPlaysTheHandOutToADraw()
	{
		using (TestGame game = Play())
		{
			game.Do("click TableMenuMange.OnWidgetClick 2");
			game.Until(() => UI.mQingHuPanel.gameObject.activeSelf);
			game.See("mInfoLabel: 黄牌");
			Assert.False(GameManager.MainPlayer.IsInGame);
		}
	}

	[Fact]
	public void InfoPopupChatSwitchAndLeave()
	{
		using (TestGame game = new TestGame())
		{
			game.Register("tabler", "pw1");
			game.Do("click RoomMgr.OnWidgetClick 101");
			game.Do("click RoomMgr.OnWidgetClick 0");
			game.Until(() => UI != null && UI.gameObject.activeInHierarchy);
			game.Do("click TablePlayerInfo.OnInfoShow 0");
			game.See("mNamelable: tabler");
			game.Do("click ChatPanel.OnWidgetClick 0");
			game.See("mTextLabel: 你这是要逆天的节奏啊！");
			game.Do("type ChatPanel.mInput hello");
			game.Do("click ChatPanel.OnWidgetClick 6");
			game.See("mTextLabel: hello");
			game.Do("click TableMenuMange.OnWidgetClick 4");
			Assert.Equal("正在切换牌桌......", GameManager.sGameFunctionMgr.mProcessText.text);
			game.Until(() => !GameManager.sGameFunctionMgr.mProcess.activeSelf);
			game.Do("click TableMenuMange.OnWidgetClick 1");
			game.Until(() => Application.loadedLevelName == "MainScene");
		}
	}

	[Fact]
	public void SwapPutsTheWildCardIntoTheTongAndTakesACardUp()
	{
		using (TestGame game = Play(103, "deck=100,101,102,103,110,5,6,7,10,11,12,15,16,17,20,21,22,30,31,32,35,36,37,45,46,47"))
		{
			game.Until(() => UI.mSelectTongPanel.gameObject.activeSelf);
			game.Do("click TongPanel.OnClickResponse 0");
			game.Until(() => GameManager.PlayerMgr.GetPlayer(0).GetTongList().Count == 1);
			game.Do("click MainPlayerTableUI.SwapTong");
			game.See("请选择要换下的牌");
			game.Do("click SwapTongGroupPanel.OnClickResponse 0");
			game.See("请选择要换上的牌");
			game.Do("click SwapTongGroupPanel.OnClickResponse 0");
			game.Until(() => UI.mCardGroupMgr.GetCards().Contains(100));
			Assert.Contains(110, GameManager.PlayerMgr.GetPlayer(0).GetTongList()[0].mCard);
		}
	}

	static List<int>[] Buckets(int[] cards)
	{
		List<int>[] hand = Enumerable.Range(0, 23).Select(m => new List<int>()).ToArray();
		foreach (int c in cards.OrderBy(c => c))
		{
			hand[c / 5].Add(c);
		}
		return hand;
	}

	[Theory]
	[InlineData(true, new int[] { 0, 1, 2, 5, 6, 7, 30, 31, 32, 45, 46, 47, 100, 101 })]
	[InlineData(true, new int[] { 0, 5, 10, 40, 95, 100, 15, 16, 17, 60, 61 })]
	[InlineData(true, new int[] { 0, 1, 2, 45, 90, 110, 65, 66 })]
	[InlineData(false, new int[] { 0, 1, 2, 5, 6, 7, 30, 31, 32, 45, 46, 47, 100 })]
	[InlineData(false, new int[] { 0, 1, 2, 5, 6, 7, 30, 31, 32, 45, 46, 55, 100, 101 })]
	public void WinRuleSplitsTheHandIntoTriplesAndOnePair(bool wins, int[] cards)
	{
		GameManager.CardDef = new CardDefine();
		GameManager.CardLog = new CardLogic();
		GameManager.CardLog.JingNum = 3;
		HuCardComputer hu = new HuCardComputer();
		Assert.Equal(wins, hu.Check(Buckets(cards), new List<TongCard>()));
		if (wins)
		{
			Assert.Equal(cards.Length / 3 + 1, hu.GetHuCard().mCardUnionList.Count);
		}
	}
}
