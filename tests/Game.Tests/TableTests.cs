/*
 * Plays hands against bots through UI commands on a TestGame, and checks the meld, win and swap
 * rules by calling AvatarPlayer's handlers directly on crafted hands. Settings hand the GameServer
 * a fixed deck, so Deck and the literal decks decide every card dealt. Seated registers "tabler"
 * and sits at a room's table 0, and Play also readies so bots fill the seats and the deal follows.
 * Deal lays a hand and melds on the main player, and Listed reads the resulting candidate lists
 * from private fields by reflection. All of these go through GameManager's static state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TableTests
{
	// Eight triples and a San pair: a winning hand of 26, dealt to the player (the dealer).
	static readonly int[] Hand = { 0, 1, 2, 5, 6, 7, 10, 11, 12, 15, 16, 17, 20, 21, 22, 30, 31, 32, 35, 36, 37, 45, 46, 47, 100, 101 };

	/// <summary>The deck setting: the player's 26 cards, 50 for the bots, then the first bot's draw, which it discards.</summary>
	static string Deck(int draw)
	{
		// Worked example for Deck(103): the 26 Hand cards, then the first 50, in ascending order,
		// of the 83 cards in 0..109 left after removing Hand and 103, then 103 itself: 77 cards in
		// all.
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
		TestGame game = Seated(room, 0, settings);
		game.Do("click MainPlayerTableUI.OnReadyClick");
		// Readying starts the hand once the seats fill; IsInGame turning true is the signal.
		game.Until(() => GameManager.MainPlayer.IsInGame);
		return game;
	}

	/// <summary>Registers with that many double cards and sits down at the room's first table, not ready.</summary>
	static TestGame Seated(int room, uint doubles, params string[] settings)
	{
		TestGame game = new TestGame(settings);
		game.Register("tabler", "pw1");
		// The doubles count is written to both the client's player info and the server account, so
		// the two agree without another login.
		GameManager.msPlayerData.GetPlayerInfo().dwNumDoublecard = game.mServer.mAccounts["tabler"].mInfo.dwNumDoublecard = doubles;
		// The first click picks the room, the second its table 0.
		game.Do("click RoomMgr.OnWidgetClick " + room);
		game.Do("click RoomMgr.OnWidgetClick 0");
		game.Until(() => UI != null && UI.gameObject.activeInHierarchy);
		Assert.Equal("tabler", GameManager.PlayerMgr.GetPlayer(0).PlayerName);
		Assert.False(GameManager.sGameFunctionMgr.mProcess.activeSelf);
		return game;
	}

	/// <summary>The cards the hand's label shows, in its order.</summary>
	static List<int> HandCards()
	{
		// Each card shows in the label as a number in parentheses, read in label order; an empty
		// label gives an empty list.
		return Regex.Matches(UI.mCardGroupMgr.mHandLabel.text, "\\((\\d+)\\)").Select(m => int.Parse(m.Groups[1].Value)).ToList();
	}

	static PlayerUI Seat(int view)
	{
		// Single throws unless exactly one PlayerUI has that view index.
		return Engine.FindAll<PlayerUI>().Single(p => p.mShowIndex == view);
	}

	[Fact]
	public void HandIsDealtPlayedAndWonOnADiscard()
	{
		using (TestGame game = Play(Deck(103)))
		{
			Assert.StartsWith("机器人", GameManager.PlayerMgr.GetPlayer(1).PlayerName);
			Assert.StartsWith("机器人", GameManager.PlayerMgr.GetPlayer(2).PlayerName);
			// The dealt hand already wins, so the win panel opens first; refusing it lets play go
			// on.
			game.Until(() => UI.mHuCardPanel.gameObject.activeSelf);
			Assert.Equal(Hand, HandCards());
			game.Do("click HuPanel.OnRefuseClick");
			game.Until(() => UI.mOutCardButton.gameObject.activeSelf);
			game.Do("click MainPlayerTableUI.OnClickResponse 1");
			// Discarding with nothing selected brings a prompt; after OK, 101 is selected and
			// discarded, leaving 25 cards.
			Assert.Equal("请点击选择要出的牌", game.Dialog);
			game.Do("click MessageBox.OnOkClick");
			game.Do("click CoCardGroupManager.SelectCard 101");
			game.Do("click MainPlayerTableUI.OnClickResponse 1");
			// The bot discards 103, which shares group 20 with the remaining 100 (103 / 5 = 100 /
			// 5), so the win is offered on that discard.
			game.Until(() => UI.mHuCardPanel.gameObject.activeSelf);
			Assert.Equal(103, GameManager.TableData.GetCurOutCard());
			Assert.Equal(25, HandCards().Count);
			game.Do("click HuPanel.OnAcceptClick");
			game.Until(() => UI.mQingHuPanel.gameObject.activeSelf);
			// Accepting ends the hand: the result shows a 300-coin win on a discard, the hand is
			// emptied, and money goes from 20000 to 20300 with 1 ticket.
			game.See("Info: 放冲");
			game.See("Money: 300");
			Assert.False(GameManager.MainPlayer.IsInGame);
			Assert.Empty(HandCards());
			game.Until(() => GameManager.msPlayerData.GetPlayerInfo().dwGameMoney == 20300);
			Assert.Equal(1u, GameManager.msPlayerData.GetPlayerInfo().dwGoldMoney);
			game.Do("click TableMenuMange.OnWidgetClick 1");
			game.Until(() => Application.loadedLevelName == "MainScene");
			game.Do("click UIManage.OnRewardPanel");
			// Back on the main scene, the reward panel counts the played hand.
			game.See("进行游戏1/5局");
		}
	}

	[Fact]
	public void DuiOnADiscardIsMeldedAndThePlayerPlays()
	{
		using (TestGame game = Play(Deck(3)))
		{
			// Deck(3) makes the bot discard 3, which joins 0, 1 and 2 in group 0.
			game.Until(() => UI.mHuCardPanel.gameObject.activeSelf);
			game.Do("click HuPanel.OnRefuseClick");
			game.Do("click CoCardGroupManager.SelectCard 101");
			game.Until(() => UI.mOutCardButton.gameObject.activeSelf);
			game.Do("click MainPlayerTableUI.OnClickResponse 1");
			game.Until(() => UI.mSelectTongPanel.gameObject.activeSelf);
			// Two meld choices are offered; the first lays a three-card DUI, two cards from the
			// hand plus the discard: 26 - 1 discarded - 2 melded = 23 left, and GetCurOutCard
			// becomes -1.
			Assert.Equal(2, UI.mSelectTongPanel.mGrid.transform.childCount);
			game.Do("click TongPanel.OnClickResponse 0");
			game.Until(() => UI.mOutCardButton.gameObject.activeSelf);
			TongCard dui = GameManager.PlayerMgr.GetPlayer(0).GetTongList().Single();
			Assert.Equal(TongCardType.DUI, dui.mTongType);
			Assert.Equal(3, dui.mCard.Count);
			Assert.Equal(23, HandCards().Count);
			Assert.Equal(-1, GameManager.TableData.GetCurOutCard());
		}
	}

	[Fact]
	public void AutoPlayPlaysTheHandOutToADraw()
	{
		using (TestGame game = Play())
		{
			// Widget 2 turns on hosting, which plays on until the hand ends with no winner.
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
			// The table is never readied: the info popup, fixed chat phrase 0 and typed text sent
			// with widget 6 all work while idle.
			game.Do("click TablePlayerInfo.OnInfoShow 0");
			game.See("mNamelable: tabler");
			game.Do("click ChatPanel.OnWidgetClick 0");
			game.See("mTextLabel: 你这是要逆天的节奏啊！");
			game.Do("type ChatPanel.mInput hello");
			game.Do("click ChatPanel.OnWidgetClick 6");
			game.See("mTextLabel: hello");
			// Widget 4 switches tables behind the progress overlay; widget 1 then leaves for the
			// main scene.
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
		// Room 103 with a literal deck whose first 26 cards, the player's hand, start with
		// 100..103 and 110.
		using (TestGame game = Play(103, "deck=100,101,102,103,110,5,6,7,10,11,12,15,16,17,20,21,22,30,31,32,35,36,37,45,46,47"))
		{
			// The meld panel opens on the deal, and choice 0 lays the first TONG.
			game.Until(() => UI.mSelectTongPanel.gameObject.activeSelf);
			game.Do("click TongPanel.OnClickResponse 0");
			game.Until(() => GameManager.PlayerMgr.GetPlayer(0).GetTongList().Count == 1);
			game.Do("click MainPlayerTableUI.SwapTong");
			game.See("请选择要换下的牌");
			// Both swap steps take choice 0; afterwards 100 is back in the hand and 110 is in the
			// first meld.
			game.Do("click SwapTongGroupPanel.OnClickResponse 0");
			game.See("请选择要换上的牌");
			game.Do("click SwapTongGroupPanel.OnClickResponse 0");
			game.Until(() => HandCards().Contains(100));
			Assert.Contains(110, GameManager.PlayerMgr.GetPlayer(0).GetTongList()[0].mCard);
		}
	}

	static List<int>[] Buckets(int[] cards)
	{
		// There is one list per group of five: card c goes to group c / 5, so 23 groups hold cards
		// 0..114, e.g. 47 → 9, 100 and 101 → 20, 110 → 22; sorting first keeps each group
		// ascending.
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
		// Fresh static CardDef and CardLog are set with JingNum 3, since no table is running here.
		GameManager.CardDef = new CardDefine();
		GameManager.CardLog = new CardLogic();
		GameManager.CardLog.JingNum = 3;
		HuCardComputer hu = new HuCardComputer();
		Assert.Equal(wins, hu.Check(Buckets(cards), new List<TongCard>()));
		if (wins)
		{
			// A win splits the hand into triples and one pair: 14 cards give 14 / 3 + 1 = 5
			// unions, 11 give 4 and 8 give 3. The failing rows have 13 cards, or 55 in place of
			// 47, which breaks the last triple.
			Assert.Equal(cards.Length / 3 + 1, hu.GetHuCard().mCardUnionList.Count);
		}
	}

	static AvatarPlayer Me
	{
		get { return GameManager.MainPlayer; }
	}

	static List<int> Cards(string cards)
	{
		// Empty entries are dropped, so "" gives no cards.
		return cards.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
	}

	/// <summary>Deals the cards to the seated player, then lays down the melds "TYPE:cards[:discard]" as the server's echo does.</summary>
	static void Deal(int jing, string cards, string melds)
	{
		GameManager.CardLog.JingNum = jing;
		// Only 5 selects FIVE_JING; any other count selects THREE_JING.
		GameManager.CardDef.SetJingType(jing == 5 ? JingType.FIVE_JING : JingType.THREE_JING);
		byte[] hand = Cards(cards).Select(c => (byte)c).ToArray();
		Me.OnSendCards(hand, hand.Length, 0);
		foreach (string meld in melds.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] part = meld.Split(':');
			// A third part first puts that card on the table as seat 0's discard so OnTong can
			// take it; "DUI:0,1:2" ends as DUI:0,1,2.
			if (part.Length > 2) GameManager.TableData.PlayerOutCard(int.Parse(part[2]), 0);
			// Model is the group of the meld's first card, card / 5.
			Me.OnTong(new TongCard { mTongType = Enum.Parse<TongCardType>(part[0]), Model = Cards(part[1])[0] / 5, mCard = Cards(part[1]) });
		}
	}

	static FieldInfo Field(string name)
	{
		// Returns null when no such field exists, and GetValue on null then throws.
		return typeof(AvatarPlayer).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
	}

	/// <summary>A list of melds as "TYPE:cards ...", the list given or the main player's own one by name.</summary>
	static string Listed(object list)
	{
		// A string names a private list field on the main player; anything else must already be a
		// List<TongCard>. An empty list gives "".
		List<TongCard> melds = list is string ? (List<TongCard>)Field((string)list).GetValue(Me) : (List<TongCard>)list;
		return string.Join(" ", melds.Select(t => t.mTongType + ":" + string.Join(",", t.mCard)));
	}

	[Fact]
	public void SeatIsRelativeToTheMainSeat()
	{
		using (TestGame game = Seated(101, 0))
		{
			// With the main seat at 2, the player written below is expected on view 1.
			Me.SeatNumber = 2;
			ByteWriteStream w = GameServer.Msg(MSG_ENUM.GAME2CLIENT_PLAYER_ENTER_TABLE, 7);
			w.Write(7u);
			w.Write(0u);
			w.Write("seven");
			for (int i = 0; i < 5; ++i) w.Write(0u);
			byte[] data = w.PitchData();
			// The message is built as the server builds it and handed straight to HandleServerMsg,
			// with no socket in between.
			Net.msInstance.HandleServerMsg((uint)MSG_ENUM.GAME2CLIENT_PLAYER_ENTER_TABLE, data, data.Length);
			Assert.Equal("seven", Seat(1).mPlayerNameLabel.text);
		}
	}

	[Theory]
	[InlineData(3, "0,1,2,3,5", "", -1, "TONG:0,1,2,3")]
	[InlineData(5, "60,61,62,110", "", -1, "TONG:60,61,62,110")]
	[InlineData(3, "60,61,62,110", "", -1, "")]
	[InlineData(3, "60,61,62", "", 63, "DUI:60,62 DUI:60,61 ZHAO:60,61,62")]
	[InlineData(3, "0,1,2,3,5", "TONG:0,1,2,3", 4, "KAIFAN:0,1,2,3")]
	[InlineData(3, "0,1,2,3,4", "TONG:0,1,2,3", -1, "DOUBLETONG:0,1,2,3,4")]
	[InlineData(3, "0,1,2,4", "ZHAO:0,1,2:3", -1, "ADDFAN:0,1,2,3,4")]
	[InlineData(3, "100,101,102,103,110", "TONG:100,101,102,103", -1, "DOUBLETONG:100,101,102,103,110")]
	public void MeldCandidatesOnTheOwnTurnAndOnADiscard(int jing, string hand, string melds, int discard, string candidates)
	{
		using (TestGame game = Seated(101, 0))
		{
			// After Deal comes either the own-turn check (discard -1) or a discard from seat 0
			// followed by the check against it.
			Deal(jing, hand, melds);
			if (discard < 0)
			{
				Me.OnNotifyCheckTong();
			}
			else
			{
				GameManager.TableData.PlayerOutCard(discard, 0);
				Me.OnNotifyCheckZhao();
			}
			// Candidates come in m_MayTongList order, and the panel shows only when there is at
			// least one; e.g. 60,61,62,110 makes a TONG with five jing and nothing with three.
			Assert.Equal(candidates, Listed("m_MayTongList"));
			Assert.Equal(candidates != "", UI.mSelectTongPanel.gameObject.activeSelf);
		}
	}

	[Fact]
	public void MeldsTakeTheDiscardAndKeepTheirOrder()
	{
		using (TestGame game = Seated(101, 0))
		{
			// Later melds replace the ones they build on: TONG 10..13 becomes DOUBLETONG with 14,
			// TONG 15..18 becomes KAIFAN with discard 19, and ZHAO 5,6,7 plus discard 8 becomes
			// ADDFAN with 9. All 15 dealt cards end in melds, and the last discard is taken.
			Deal(3, "0,1,5,6,7,9,10,11,12,13,14,15,16,17,18", "DUI:0,1:2 ZHAO:5,6,7:8 TONG:10,11,12,13 TONG:15,16,17,18 KAIFAN:15,16,17,18:19 ADDFAN:5,6,7,8,9 DOUBLETONG:10,11,12,13,14");
			Assert.Equal("DOUBLETONG:10,11,12,13,14 KAIFAN:15,16,17,18,19 ADDFAN:5,6,7,8,9 DUI:0,1,2", Listed(Me.GetTongList()));
			Assert.Empty(HandCards());
			Assert.Equal(-1, GameManager.TableData.GetCurOutCard());
		}
	}

	/// <summary>The cards to give from the hand, then, the first of them chosen, the ones to take from the table.</summary>
	[Theory]
	[InlineData("0,1,2,3,5,6,7,8,9", "TONG:5,6,7,8", "TONG:0,1,2,3 DOUBLETONG:9", "TONG:5,6,7,8")]
	[InlineData("100,101,102,103,104,110", "TONG:100,101,102,103", "DOUBLETONG:110 DOUBLETONG:104", "DOUBLETONG:100 DOUBLETONG:102")]
	[InlineData("0,1,2,3,100,101,102,103,104,110", "TONG:100,101,102,103 DOUBLETONG:100,101,102,103,110", "TONG:0,1,2,3 DOUBLETONG:104", "DOUBLETONG:100 DOUBLETONG:102 DOUBLETONG:110")]
	public void SwapCandidatesFromTheHandAndTheTable(string hand, string melds, string down, string up)
	{
		using (TestGame game = Seated(103, 0))
		{
			Deal(3, hand, melds);
			// Melds are laid with no discard; step 1 lists what the hand can give, and after the
			// first is chosen, step 3 lists what the table's melds can give up.
			Me.OnNotifyCheckSwapTong(1);
			Assert.Equal(down, Listed("m_SwapTongList"));
			Me.SeletSwapTong(0, 1);
			Me.OnNotifyCheckSwapTong(3);
			Assert.Equal(up, Listed("m_SwapUpTongList"));
		}
	}

	[Fact]
	public void ReadyWithTheDoubleCardUsesOne()
	{
		using (TestGame game = Seated(101, 1))
		{
			// One double card shows the button; readying with it spends it (1 → 0), starts the
			// hand and marks seat 0, and after the hosted hand ends the button stays hidden.
			Assert.True(UI.mDoubleBtn.activeSelf);
			game.Do("click MainPlayerTableUI.OnDoubleClick");
			game.Until(() => GameManager.msPlayerData.GetPlayerInfo().dwNumDoublecard == 0);
			Assert.True(GameManager.MainPlayer.IsInGame);
			Assert.True(Seat(0).mDoubleObject.activeSelf);
			game.Do("click TableMenuMange.OnWidgetClick 2");
			game.Until(() => UI.mQingHuPanel.gameObject.activeSelf);
			Assert.False(UI.mDoubleBtn.activeSelf);
		}
	}

	[Fact]
	public void TableAndHostingWithNoMainPlayer()
	{
		using (TestGame game = Seated(101, 0))
		{
			// With no main player, hosting is refused with a dialog, and two frames then tick with
			// MainPlayer still null.
			GameManager.MainPlayer = null;
			game.Do("click TableMenuMange.OnWidgetClick 2");
			Assert.Equal("牌局未开始不能托管", game.Dialog);
			game.Frames(2);
		}
	}

	[Fact]
	public void HuArrangementKeepsNoMainCardThroughItsBytes()
	{
		HuCardStruct hu = new HuCardStruct();
		// A default struct is written into a buffer of GetSize bytes and read back, and MainJing
		// must come out as -1.
		byte[] bytes = new byte[hu.GetSize()];
		hu.WriteToBytes(bytes, 0);
		hu.ReadFromBytes(bytes, 0);
		Assert.Equal(-1, hu.MainJing);
	}

	[Fact]
	public void ClockOnTheSeatToPlayAndTheMenuInAHand()
	{
		using (TestGame game = Play(Deck(103)))
		{
			game.Until(() => UI.mHuCardPanel.gameObject.activeSelf);
			game.Do("click HuPanel.OnRefuseClick");
			game.Until(() => UI.mOutCardButton.gameObject.activeSelf);
			Assert.True(Seat(0).mClockUI.gameObject.activeSelf);
			// On the player's turn, seat 0's clock shows 40; widget 0 opens the small menu, widget
			// 1 is refused mid-hand, widget 9 closes the menu, and discarding 101 hides the clock.
			Assert.Equal("40", Seat(0).mClockUI.mTimeLabel.text);
			game.Do("click TableMenuMange.OnWidgetClick 0");
			Assert.True(Engine.Find<TableMenuMange>().mSmallMenu.activeSelf);
			game.Do("click TableMenuMange.OnWidgetClick 1");
			Assert.Equal("正在游戏中，不能够返回首页", game.Dialog);
			game.Do("click MessageBox.OnOkClick");
			game.Do("click TableMenuMange.OnWidgetClick 9");
			Assert.False(Engine.Find<TableMenuMange>().mSmallMenu.activeSelf);
			game.Do("click CoCardGroupManager.SelectCard 101");
			game.Do("click MainPlayerTableUI.OnClickResponse 1");
			game.Until(() => !Seat(0).mClockUI.gameObject.activeSelf);
		}
	}

	/// <summary>
	/// A second raw client: it registers once the login server connects, and Send writes one
	/// message of the given id, built by GameServer.Msg with its GetAccID(), carrying a single
	/// uint.
	/// </summary>
	class Other : NetWork.NetDriver
	{
		public override void OnConnectLoginServerSucessful()
		{
			Register();
		}

		public void Send(MSG_ENUM id, uint value)
		{
			ByteWriteStream w = GameServer.Msg(id, GetAccID());
			w.Write(value);
			byte[] data = w.PitchData();
			SendMessage(data, data.Length);
		}
	}

	[Fact]
	public void ASecondPlayerLeavesHisSeatAndLaterEscapes()
	{
		using (TestGame game = Seated(101, 0))
		{
			Other other = new Other();
			other.mLoginIp = "127.0.0.1";
			other.mLoginPort = game.mServer.Port;
			other.SetAccountInfo(1, "other", "pw2");
			other.Connect();
			// Each poll also runs other.Service(), so the second client's traffic moves along with
			// the game's frames.
			Action<Func<bool>> until = condition => game.Until(() => { other.Service(); return condition(); });
			// A nonzero account id means registration has finished.
			until(() => other.GetAccID() != 0);
			other.Send(MSG_ENUM.CLIENT2GAME_REQ_ENTER_TABLE, 0);
			until(() => Seat(1).mPlayerNameLabel.text == "other");
			other.Send(MSG_ENUM.CLIENT2GAME_REQ_LEAVE_TABLE, 0);
			// Leaving empties view 1 and resets slot 1's PlayerID to 0; entering again seats it
			// back on view 1.
			until(() => Seat(1).mPlayerNameLabel.text == "" && GameManager.PlayerMgr.GetPlayer(1).PlayerID == 0);
			other.Send(MSG_ENUM.CLIENT2GAME_REQ_ENTER_TABLE, 0);
			until(() => Seat(1).mPlayerNameLabel.text == "other");
			game.Do("click MainPlayerTableUI.OnReadyClick");
			// Both players ready so the hand starts; Release then drops the second client
			// mid-hand, and the dialog names its account id.
			other.Send(MSG_ENUM.CLIENT2GAME_READY, 0);
			until(() => GameManager.MainPlayer.IsInGame);
			other.Release();
			game.Until(() => game.Dialog == "玩家" + other.GetAccID() + "意外断开连接或逃跑！");
		}
	}
}
