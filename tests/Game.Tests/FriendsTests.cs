/*
 * Runs the friends, mail and chat screens end to end through TestGame, which drives the client
 * against a GameServer whose account records the tests read and seed directly. Most tests start
 * from Two, which registers bob and then amy, writes friendships and mails into the server records
 * under mServer.mLock, and logs amy in again so the client fetches that state. Steps go through
 * game.Do commands that type into fields or click handlers. game.Until advances frames until a
 * condition holds, so server-side effects are checked only after they have arrived. Switch logs
 * out and back in to act as the other account.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FriendsTests
{
	// The second player is a second account, logged in on the same game after the first logs out.
	static uint Id(TestGame game, string name)
	{
		// This is the account id the server assigned at registration; tests type it into the add
		// field and compare it with labels.
		return Acc(game, name).mInfo.dwAccID;
	}

	static T Shown<T>() where T : Component
	{
		// Several instances of a panel can exist, so this takes the first one whose object is
		// active in the hierarchy. It gives null when none is shown, which the Until loops wait
		// on.
		return Engine.FindAll<T>().Find(c => c.gameObject.activeInHierarchy);
	}

	// A click on a row's button: the widget sends its id to the row (wired in the row's Start).
	static void Press(ClickEnableWidget button)
	{
		button.gameObject.SendMessage("OnClick");
	}

	static GameServer.Account Acc(TestGame game, string name)
	{
		return game.mServer.mAccounts[name];
	}

	static void LogOut(TestGame game)
	{
		Net.msInstance.LogOut();
		// Waits until the login scene has loaded and the network state reads 0, so the next Login
		// starts from there.
		game.Until(() => Application.loadedLevelName == "LoginScene" && Net.msInstance.GetNetState() == 0);
	}

	static void Switch(TestGame game, string name, string pw)
	{
		LogOut(game);
		game.Login(name, pw);
	}

	static void OpenPanel(TestGame game)
	{
		game.Do("click UIManage.OnFrienPanel");
		game.Until(() => Shown<FriendPanelUI>() != null);
	}

	// bob and amy registered, amy logged in with what the server keeps for her: friends and mails.
	static TestGame Two(bool friends, params string[] mails)
	{
		TestGame game = new TestGame();
		game.Register("bob", "pw1");
		LogOut(game);
		game.Register("amy", "pw2");
		// Every server read and write in these tests goes under this lock. These edits happen
		// before Switch, so amy's fresh login loads them.
		lock (game.mServer.mLock)
		{
			if (friends)
			{
				Acc(game, "amy").mFriends.Add(Id(game, "bob"));
				Acc(game, "bob").mFriends.Add(Id(game, "amy"));
			}
			foreach (string title in mails)
			{
				// The mail id is the title's length, so titles in one call need different lengths
				// to get distinct ids, e.g. "hi" gets 2 and "again" gets 5.
				Acc(game, "amy").mMails.Add(new MessageInfo { mailId = (uint)title.Length, plyaerid = Id(game, "bob"), playerName = "bob", title = title, content = title + " body" });
			}
		}
		Switch(game, "amy", "pw2");
		// Waits until the client's friend list matches what was seeded: 1 entry with friends, else
		// 0.
		game.Until(() => GameManager.Friend.GetFriendInfos().Count == (friends ? 1 : 0));
		OpenPanel(game);
		return game;
	}

	[Fact]
	public void AddRequestAcceptedMakesBothFriends()
	{
		using (TestGame game = Two(false))
		{
			game.Do("type FriendAddUI.mAddPlayerid " + Id(game, "bob"));
			game.Do("click FriendAddUI.OnAddPlayer");
			// The add first raises a confirmation dialog; the request reaches bob's server record
			// only after OK.
			Assert.Equal("是否添加对方为好友！", game.Dialog);
			game.Do("click MessageBox.OnOkClick");
			game.Until(() => { lock (game.mServer.mLock) return Acc(game, "bob").mFriendRequests.Count == 1; });
			Switch(game, "bob", "pw1");
			OpenPanel(game);
			game.See("amy");
			Assert.True(Shown<FriendPanelUI>().mAddFriendIcon.activeSelf);
			// The argument 1 accepts; DeclinedRequestIsDropped passes 0 to decline.
			game.Do("click FriendAddItem.OnClickResponse 1");
			game.Until(() => Shown<FriendItem>() != null);
			Switch(game, "amy", "pw2");
			game.Until(() => GameManager.Friend.GetFriendInfos().Count == 1);
			Assert.Equal("bob", GameManager.Friend.GetFriendInfos()[0].PlayerName);
			// Accepting also clears the pending request from bob's record.
			Assert.Empty(Acc(game, "bob").mFriendRequests);
		}
	}

	[Fact]
	public void DeclinedRequestIsDropped()
	{
		using (TestGame game = Two(false))
		{
			// The request is seeded straight into amy's record, and the following re-login makes
			// the client fetch it.
			lock (game.mServer.mLock) Acc(game, "amy").mFriendRequests.Add(Id(game, "bob"));
			Switch(game, "amy", "pw2");
			OpenPanel(game);
			game.Until(() => Shown<FriendAddItem>() != null);
			game.Do("click FriendAddItem.OnClickResponse 0");
			game.Until(() => { lock (game.mServer.mLock) return Acc(game, "amy").mFriendRequests.Count == 0; });
			Assert.Empty(GameManager.Friend.GetFriendInfos());
			Assert.Empty(Acc(game, "bob").mFriends);
		}
	}

	[Theory]
	[InlineData("", "id不能为空")]
	[InlineData("12a456", "id不正确")]
	[InlineData("self", "不能查找自己")]
	[InlineData("bob", "已经是您的好友")]
	public void AddChecksTheId(string id, string message)
	{
		using (TestGame game = Two(true))
		{
			// Ids exist only after registration, so the placeholders "self" and "bob" become real
			// ids at run time. The other cases, an empty field and one with a letter, are typed as
			// given.
			id = id == "self" ? Id(game, "amy").ToString() : id == "bob" ? Id(game, "bob").ToString() : id;
			game.Do("type FriendAddUI.mAddPlayerid " + id);
			game.Do("click FriendAddUI.OnAddPlayer");
			game.Do("click MessageBox.OnOkClick");
			Assert.Equal(message, game.Dialog);
		}
	}

	[Fact]
	public void AddStopsAtTwentyFriends()
	{
		using (TestGame game = Two(true))
		{
			List<FriendInfo> full = new List<FriendInfo>();
			// Twenty entries, ids 200000 to 200019, go into the client's list only, while the
			// server still records one friend for amy. So the limit dialog comes from the client's
			// count; 300000 is in neither list.
			for (int i = 0; i < 20; ++i) full.Add(new FriendInfo { PlayerId = 200000 + i, PlayerName = "f" + i });
			GameManager.Friend.SyncFriends(full);
			game.Do("type FriendAddUI.mAddPlayerid 300000");
			game.Do("click FriendAddUI.OnAddPlayer");
			game.Do("click MessageBox.OnOkClick");
			Assert.Equal("您的好友数量已经达到上限", game.Dialog);
		}
	}

	[Fact]
	public void DeleteFriendEndsItOnBothSides()
	{
		using (TestGame game = Two(true))
		{
			game.Until(() => Shown<FriendItem>() != null);
			// Two frames pass before pressing so the row's Start has wired its buttons; button 0
			// deletes the friend.
			game.Frames(2);
			Press(Shown<FriendItem>().m_Buttons[0]);
			game.Until(() => { lock (game.mServer.mLock) return Acc(game, "bob").mFriends.Count == 0; });
			Assert.Empty(GameManager.Friend.GetFriendInfos());
			Assert.Empty(Acc(game, "amy").mFriends);
		}
	}

	[Fact]
	public void ViewFriendShowsDetails()
	{
		using (TestGame game = Two(true))
		{
			game.Until(() => Shown<FriendItem>() != null);
			// The expected string joins id, name and win ratio with spaces, e.g. the bob id
			// followed by " bob 0%".
			game.Do("click FriendItem.OnClickResponse 3");
			FriendItemDetailUI detail = Shown<FriendItemDetailUI>();
			Assert.Equal(Id(game, "bob") + " bob 0%", detail.mIDLabel.text + " " + detail.mNameLabel.text + " " + detail.mWinRatioLabel.text);
		}
	}

	/// <summary>
	/// The limits are 12 title and 180 content characters. The first case sits exactly at both
	/// limits and must send; each other case exceeds one limit by one, must be refused and delivers
	/// nothing.
	/// </summary>
	[Theory]
	[InlineData(12, 180, null)]
	[InlineData(13, 1, "标题过长，不得多于12字")]
	[InlineData(1, 181, "内容过长，不得多于180字")]
	public void SendMailChecksLengthsAndReachesTheFriend(int title, int content, string message)
	{
		using (TestGame game = Two(true))
		{
			game.Until(() => Shown<FriendItem>() != null);
			game.Do("click FriendItem.OnClickResponse 1");
			game.Do("type SendEmail.mTitle " + new string('题', title));
			game.Do("type SendEmail.mContent " + new string('文', content));
			game.Do("click SendEmail.OnSend");
			Assert.Equal(message, game.Dialog);
			// bob's record holds 1 mail only when sending was allowed, else 0.
			game.Until(() => { lock (game.mServer.mLock) return Acc(game, "bob").mMails.Count == (message == null ? 1 : 0); });
		}
	}

	[Fact]
	public void ReadMailClearsItsDotAndTheBadgesWhenAllAreRead()
	{
		using (TestGame game = Two(false, "hi", "again"))
		{
			GameObject badge = Shown<UIManage>().mFrienIcon;
			// Two unread mails light both the panel's mail icon and the main screen badge.
			Assert.True(Shown<FriendPanelUI>().mEmaiIcon.activeSelf && badge.activeSelf);
			game.Frames(2);
			Press(Shown<FriendEmailItem>().m_Buttons[1]);
			game.See("hi body");
			// With one of the two mails read, both indicators stay lit.
			Assert.True(Shown<FriendPanelUI>().mEmaiIcon.activeSelf && badge.activeSelf);
			// Waits for the server to mark the first mail read before opening the second.
			game.Until(() => { lock (game.mServer.mLock) return Acc(game, "amy").mMails[0].mIsread == 1; });
			game.Frames(2);
			// Takes the last shown row rather than the first, so the other mail is opened.
			Press(Engine.FindAll<FriendEmailItem>().FindLast(r => r.gameObject.activeInHierarchy).m_Buttons[1]);
			// Once every mail is read, both indicators go off.
			Assert.False(Shown<FriendPanelUI>().mEmaiIcon.activeSelf || badge.activeSelf);
		}
	}

	[Fact]
	public void DeleteMailRemovesIt()
	{
		using (TestGame game = Two(false, "hi"))
		{
			// Response 0 on a mail row deletes it, which removes it on the server and in the
			// client's list.
			game.Do("click FriendEmailItem.OnClickResponse 0");
			game.Until(() => { lock (game.mServer.mLock) return Acc(game, "amy").mMails.Count == 0; });
			Assert.Empty(GameManager.Friend.GetMsgInfos());
		}
	}

	[Fact]
	public void TrumpetLineReachesTheBroadcastLine()
	{
		using (TestGame game = new TestGame())
		{
			game.Register("amy", "pw2");
			game.See("欢迎来到花牌的世界");
			game.Do("type ChatPanel.mInput hello all");
			// Button 7 sends the typed line; it comes back prefixed with the sender's name and a
			// colon.
			game.Do("click ChatPanel.OnWidgetClick 7");
			game.See("amy:hello all");
		}
	}

	[Fact]
	public void TableChatHistoryKeepsTheNewestFiftyOfAHundred()
	{
		using (TestGame game = new TestGame())
		{
			// Builds a bare chat panel without logging in; two frames let its components start
			// before lines arrive.
			GameObject go = SceneBuilder.Create(null, "chat", new System.Type[] { typeof(ChatDataUI) }, 0);
			game.Frames(2);
			for (int i = 0; i < 100; ++i) GameManager.msChat.AddChat("amy", "line" + i);
			IReadOnlyList<string> lines = go.GetComponent<UITextList>().lines;
			Assert.Equal(50, lines.Count);
			// Of 100 added lines the oldest 50 are dropped, so the first kept is line50, stored
			// with a trailing newline.
			Assert.Equal("amy:line50\n", lines[0]);
		}
	}

	[Fact]
	public void MatchMessageShowsOnTheTicker()
	{
		using (TestGame game = new TestGame())
		{
			game.Register("amy", "pw2");
			game.Do("click RoomMgr.OnWidgetClick 105");
			game.Do("click UIManage.OnOpenMatchRoom");
			game.See("20~21点比赛");
			game.Do("click MatchRoomUI.OnWidgetClick 1");
			// The ticker label shows the player's name joined to the match name once the sign-up
			// goes through.
			game.Until(() => Shown<MatchMessageUI>().GetComponent<UILabel>().text == "amy报名参加了20~21点比赛");
		}
	}
}
