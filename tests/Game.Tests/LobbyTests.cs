/*
 * Drives the lobby UI through a TestGame host and checks what the player sees and what the test
 * server records. Each test builds a game, usually via Lobby, which registers an account and
 * closes the arrival notice, then issues "click" and "type" commands and polls with Until. Game
 * and server text printed to the console is captured in mConsole. Sms and Bind read texted codes
 * from that capture, so each run of Sms must clear the buffer before the next one reads it.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LobbyTests
{
	/// <summary>
	/// Collects everything written to Console during one test. xUnit builds a new instance for each
	/// test, so each test starts with an empty writer.
	/// </summary>
	readonly StringWriter mConsole = new StringWriter();

	public LobbyTests()
	{
		// Redirects the process-wide Console to this test's writer, so the server's SMS and
		// feedback lines can be matched later.
		Console.SetOut(mConsole);
	}

	/// <summary>
	/// Registers the named account with password "abc", then dismisses the notice panel that
	/// appears on arrival, leaving the main lobby panel in front. Settings are passed straight to
	/// the TestGame constructor.
	/// </summary>
	static TestGame Lobby(string name, params string[] settings)
	{
		TestGame game = new TestGame(settings);
		game.Register(name, "abc");
		game.Do("click UIManage.OnNoticeBack");
		return game;
	}

	static void Info(TestGame game)
	{
		// Opens the personal-info panel and waits until it is actually active, because later steps
		// click widgets on it.
		game.Do("click UIManage.OnPersonInfoClick");
		game.Until(() => Ui<UIManage>().mInfoPanel.activeSelf);
	}

	static void Steps(TestGame game, params string[] steps)
	{
		foreach (string step in steps) game.Do(step);
	}

	/// <summary>
	/// Reads the client's current copy of the player's info, not the server's account record.
	/// </summary>
	static PlayerInfoData Me { get { return GameManager.msPlayerData.GetPlayerInfo(); } }

	/// <summary>
	/// Looks the component up by its type name through Program.Find and casts it. A name that maps
	/// to another type would fail the cast.
	/// </summary>
	static T Ui<T>() where T : Component { return (T)Program.Find(typeof(T).Name); }

	/// <summary>Types the code the server stand-in texted to the phone (its console line).</summary>
	void Sms(TestGame game, string phone, string field)
	{
		// Until keeps re-running the lambda, and each run overwrites code. Groups[1].Value is ""
		// while no line matches, so polling continues until the digits appear.
		string code = null;
		game.Until(() => (code = Regex.Match(mConsole.ToString(), "SMS to " + phone + ": your code is (\\d+)").Groups[1].Value) != "");
		// Clearing the captured console here means a later Sms for the same phone cannot pick up
		// this code again.
		mConsole.GetStringBuilder().Clear();
		game.Do("type " + field + " " + code);
	}

	void Bind(TestGame game, string phone)
	{
		// Hide closes any phone panel that is still open before widget 2 reopens it. The number is
		// then typed, and OnIdentify asks the server to text a code.
		Steps(game, "click PhoneBound.Hide", "click PlayerInfoUI.OnWidgetClick 2", "type PhoneBound.mPhoneNum " + phone, "click PhoneBound.OnIdentify");
		Sms(game, phone, "PhoneBound.mIdentify");
		game.Do("click PhoneBound.OnBound");
		// Waits for both the success dialog and the client-side flag, so the test does not go on
		// before the bound state reaches Me.
		game.Until(() => game.Dialog == "绑定手机成功" && Me.dwIsBound == 1);
	}

	[Fact]
	public void PanelsOpenAfterTheSplashAndBackShowsTheLobby()
	{
		using (TestGame game = Lobby("nav1"))
		{
			UIManage ui = Ui<UIManage>();
			// Each entry holds the open handler and the back handler, separated by one space.
			// Entry i belongs to panels[i], so both arrays must keep the same order.
			string[] pairs = { "OnPersonInfoClick OnPersonInfoBack", "OnSetPanel OnSetBack", "OnFrienPanel OnFriendBack", "OnRankPanel OnRankBack", "OnShopPanel OnShopBack", "OnRewardPanel OnRewardBack" };
			GameObject[] panels = { ui.mInfoPanel, ui.mSettingPanel, ui.mFrienPanel, ui.mRankPanel, ui.mShopPanel, ui.mRewardPanel };
			for (int i = 0; i < pairs.Length; ++i)
			{
				game.Do("click UIManage." + pairs[i].Split(' ')[0]);
				Assert.False(ui.mMainPanel.activeSelf);
				// Until evaluates this lambda inside the current iteration, so panels[i] is the
				// panel that was just opened.
				game.Until(() => panels[i].activeSelf);
				game.Do("click UIManage." + pairs[i].Split(' ')[1]);
				game.Until(() => ui.mMainPanel.activeSelf && !panels[i].activeSelf);
			}
		}
	}

	[Fact]
	public void ArrivalShowsNoticeOncePerDaySpringDialogAndSendsDeviceId()
	{
		// Resets the static send-once flag, so this run sends the device id again and its console
		// line can be awaited.
		GameManager.IsSendDevId = false;
		using (TestGame game = new TestGame("spring=on"))
		{
			game.Register("arr1", "abc");
			game.Until(() => Ui<UIManage>().mNoticePanel.activeSelf && GameManager.sGameFunctionMgr.mSpringDialog.activeSelf);
			// The server prints the account id with the device identifier. Matching both proves
			// the id was sent for this account.
			game.Until(() => mConsole.ToString().Contains("device id of " + Me.dwAccID + ": " + SystemInfo.deviceUniqueIdentifier));
			// Start runs a second arrival on the same day. The check below expects the notice to
			// stay closed on that arrival.
			game.Start();
			game.Until(() => Application.loadedLevelName == "MainScene");
			// The ten frames give the scene time to open the notice if it were going to, so the
			// assertion cannot pass too early.
			game.Frames(10);
			Assert.False(Ui<UIManage>().mNoticePanel.activeSelf);
		}
	}

	[Fact]
	public void ClockShowsBeijingTimeFromServer()
	{
		using (TestGame game = Lobby("clk1"))
		{
			// Beijing time is UTC+8. The server-fed clock must come within 5 seconds of that
			// before the label is checked.
			game.Until(() => Math.Abs((BeiJingTime.time - DateTime.UtcNow.AddHours(8)).TotalSeconds) < 5);
			game.See("BeiJingTime: " + BeiJingTime.time.ToString("HH:mm"));
		}
	}

	[Fact]
	public void NameSexAndHeadChangeInHeaderAndOnServer()
	{
		using (TestGame game = Lobby("prof1"))
		{
			GameServer.Account account = game.mServer.mAccounts["prof1"];
			Info(game);
			// Submits a mixed Chinese and Latin nickname, picks the girl toggle, then opens the
			// head chooser with widget 6. After that choice the woman heads must be the ones
			// shown.
			Steps(game, "type PlayerInfoUI.mNameInput 小明abc", "click PlayerInfoUI.OnSubmit", "type PlayerInfoUI.mGirlSexSelect on", "click PlayerInfoUI.OnWidgetClick 6");
			Assert.True(Ui<PlayerInfoUI>().mWomanHeadSelect.activeSelf);
			Steps(game, "type HeadToggles.mHead3 on", "click HeadSelect.OnChangeHead");
			game.See("mNameLabel: 小明abc");
			// Choosing mHead3 sets the header sprite to "LH13" and the info-panel sprite to "H13".
			// The server's index for this choice is 2.
			Assert.Equal("LH13", Ui<SimplePlayerInfoUI>().mHeadSprite.spriteName);
			Assert.Equal("H13", Ui<PlayerInfoUI>().mHeadImage.spriteName);
			// The server copy is updated asynchronously, so the test polls until index, sex (1 for
			// the girl choice) and nickname have all arrived.
			game.Until(() => account.mInfo.dwHeadIndex == 2 && account.mInfo.dwSex == 1 && account.mInfo.strNicName == "小明abc");
		}
	}

	[Theory]
	[InlineData("a!b", "昵称不能使用特殊符号")]
	[InlineData("中文名字长了", "昵称长度在2-10位")]
	[InlineData("中文名字好", null)]
	public void NameRules(string name, string message)
	{
		using (TestGame game = Lobby("name1"))
		{
			Info(game);
			Steps(game, "type PlayerInfoUI.mNameInput " + name, "click PlayerInfoUI.OnSubmit");
			Assert.Equal(message, game.Dialog);
			// A rejected name leaves the nickname at the registered "name1". An accepted one
			// replaces it. In both cases the input box is reset to the stored nickname.
			Assert.Equal(message == null ? name : "name1", Me.strNicName);
			Assert.Equal(Me.strNicName, Ui<PlayerInfoUI>().mNameInput.value);
		}
	}

	[Fact]
	public void ServerPushesPlayerCounters()
	{
		using (TestGame game = Lobby("push1"))
		{
			// The server's methods are called under its mLock, as every direct server call in
			// these tests is.
			lock (game.mServer.mLock)
			{
				game.mServer.SendPlayerData(game.mServer.mAccounts["push1"], PlayerDataEnum.PD_TOPUP, 30000);
				game.mServer.SendPlayerData(game.mServer.mAccounts["push1"], PlayerDataEnum.PD_DAY_WIN_NUM, 2);
			}
			// A 30000 top-up on the starting balance is shown as "5.0万", that is 50000 written in
			// units of ten thousand.
			game.See("mMoneyLabel: 5.0万");
			game.Until(() => Me.dwWinNum == 2);
		}
	}

	[Fact]
	public void InviteCardIsCheckedAndRewardedOnce()
	{
		using (TestGame game = Lobby("card1"))
		{
			// Submitting with an empty card number is refused at once, with no server round trip.
			Steps(game, "click PlayerInfoUI.OnWidgetClick 0", "click CommitCard.OnCommit");
			Assert.Equal("卡号不能为空", game.Dialog);
			// Each entry holds card number, password and expected dialog, split on spaces, so none
			// of these parts may contain a space. The order matters: the first use succeeds,
			// reusing the card is refused, a wrong password is refused, and a second card is
			// refused because the player has already used one.
			string[] tries = { "C1001 1111 邀请卡提交成功，奖励已发放", "C1001 1111 邀请卡已经被使用", "C1001 9 邀请卡卡号或密码不正确", "C1002 2222 每人只能使用一次邀请卡" };
			foreach (string t in tries)
			{
				string[] w = t.Split(' ');
				Steps(game, "click PlayerInfoUI.OnWidgetClick 0", "type CommitCard.mCode " + w[0], "type CommitCard.mPassword " + w[1], "click CommitCard.OnCommit");
				game.Until(() => game.Dialog == w[2]);
			}
			// Only the first attempt pays out. The balance is the starting money plus that one
			// reward.
			Assert.Equal(25000u, Me.dwGameMoney);
		}
	}

	[Fact]
	public void BindAndUnbindPhoneWithTextedCode()
	{
		using (TestGame game = Lobby("phone1"))
		{
			Info(game);
			// A number with a letter in it is refused locally before any code is requested.
			Steps(game, "click PlayerInfoUI.OnWidgetClick 2", "type PhoneBound.mPhoneNum 1380013800a", "click PhoneBound.OnIdentify");
			Assert.Equal("请输入正确的手机号", game.Dialog);
			Steps(game, "type PhoneBound.mPhoneNum 13800138000", "click PhoneBound.OnIdentify");
			Sms(game, "13800138000", "PhoneBound.mIdentify");
			// Entering the wrong code "1" after a real code was texted makes binding fail.
			Steps(game, "type PhoneBound.mIdentify 1", "click PhoneBound.OnBound");
			game.Until(() => game.Dialog == "绑定手机失败");
			// Binds a different number from the one whose code was wasted, so the unbind checks
			// below use 13900139000.
			Bind(game, "13900139000");
			// When bound, the lobby's unbound title is hidden and the info panel offers unbinding.
			Assert.False(Ui<UIManage>().mTitle_bound.activeSelf);
			Assert.True(Ui<PlayerInfoUI>().mPhoneUnBound.activeSelf);
			Steps(game, "click PlayerInfoUI.OnWidgetClick 3", "type PhoneUnbound.mPhoneNum 13800138000", "click PhoneUnbound.OnIdentify");
			// Unbinding needs the same number that was bound. A different one is refused before
			// any code is texted.
			game.Until(() => game.Dialog == "手机号不匹配，不能解除绑定");
			Steps(game, "click PhoneUnbound.Hide", "click PlayerInfoUI.OnWidgetClick 3", "type PhoneUnbound.mPhoneNum 13900139000", "click PhoneUnbound.OnIdentify");
			Sms(game, "13900139000", "PhoneUnbound.mIdentify");
			game.Do("click PhoneUnbound.OnBound");
			// A successful unbind is checked in four places: the dialog, the player flag, the info
			// panel and the lobby title.
			game.Until(() => game.Dialog == "解除绑定手机成功" && Me.dwIsBound == 0 && !Ui<PlayerInfoUI>().mPhoneUnBound.activeSelf && Ui<UIManage>().mTitle_bound.activeSelf);
		}
	}

	[Fact]
	public void ResetPasswordByPhoneThenLogInWithIt()
	{
		using (TestGame game = Lobby("reset1"))
		{
			Info(game);
			Bind(game, "13700137000");
			// Logs out to reach the login scene, where the password-reset panel is reached through
			// ShowCode.
			Net.msInstance.LogOut();
			game.Until(() => Application.loadedLevelName == "LoginScene");
			// The 30 frames let the login scene finish starting before its widgets are clicked.
			game.Frames(30);
			Steps(game, "click LoginFunction.ShowCode", "click CodeManage.OnReset");
			// Resetting before a code has been requested is refused.
			Assert.Equal("请先获取验证码", game.Dialog);
			Steps(game, "type CodeManage.mInput[0] 13700137000", "click CodeManage.OnIdentify");
			// Each entry holds code, new password, repeated password and expected dialog. "-"
			// marks an empty code and is trimmed to "". The final try uses a wrong code with
			// matching passwords, so the password fields already hold xyz1 for the real attempt.
			string[] tries = { "- abc abc 手机号或验证码不能为空", "1 ab ab 请输入三位以上的密码", "1 xyz1 xyz2 两次输入的密码不同", "1 xyz1 xyz1 验证码与手机不匹配" };
			foreach (string t in tries)
			{
				string[] w = t.Split(' ');
				Steps(game, "type CodeManage.mInput[1] " + w[0].Trim('-'), "type CodeManage.mInput[2] " + w[1], "type CodeManage.mInput[3] " + w[2], "click CodeManage.OnReset");
				game.Until(() => game.Dialog == w[3]);
			}
			// One frame with a 61-second deltaTime moves every frame-timed countdown past a
			// minute. The normal 0.02 s step is then restored.
			Time.deltaTime = 61f;
			game.Frames(1);
			Time.deltaTime = 0.02f;
			Sms(game, "13700137000", "CodeManage.mInput[1]");
			game.Do("click CodeManage.OnReset");
			game.Until(() => game.Dialog == "修改成功，您的账号是：reset1，密码是：xyz1。请重新登陆");
			game.Do("click MessageBox.OnOkClick");
			// Logging in with the new password proves that the server stored it.
			game.Login("reset1", "xyz1");
		}
	}

	[Fact]
	public void SoundSwitchStaysOffAfterLogOutAndNewRun()
	{
		using (TestGame game = Lobby("snd1"))
		{
			Steps(game, "click UIManage.OnSetPanel", "click MusicControl.OnWidgetClick 3");
			// Widget 3 of the music control turns the sound setting off at once.
			Assert.False(GameManager.msSystemData.IsConfigOpen(SystemData.Config.SOUND_CONFIG));
			// Widget 1 of the info panel asks to return to the login screen, and OK confirms.
			Steps(game, "click UIManage.OnSetBack", "click UIManage.OnPersonInfoClick", "click PlayerInfoUI.OnWidgetClick 1");
			Assert.Equal("返回登录界面", game.Dialog);
			game.Do("click MessageBox.OnOkClick");
			game.Until(() => Application.loadedLevelName == "LoginScene");
			game.Start();
			game.Until(() => Application.loadedLevelName == "MainScene");
			game.Do("click UIManage.OnSetPanel");
			// After the restart, button 3 showing and button 2 hidden means the sound switch is
			// still off.
			game.Until(() => Ui<MusicControl>().m_Buttons[3].gameObject.activeSelf && !Ui<MusicControl>().m_Buttons[2].gameObject.activeSelf);
		}
	}

	[Fact]
	public void FeedbackIsCheckedAndSent()
	{
		using (TestGame game = Lobby("fb1"))
		{
			Steps(game, "click UIManage.OnSetPanel", "click UIManage.OnSubmit");
			Assert.Equal("内容不能为空", game.Dialog);
			// 180 characters exceed the feedback limit.
			Steps(game, "type UIManage.mContent " + new string('x', 180), "click UIManage.OnSubmit");
			Assert.Equal("内容超出限制", game.Dialog);
			Steps(game, "type UIManage.mContent 牌太慢", "click UIManage.OnSubmit");
			// The server prints accepted feedback to the console, and the settings panel closes
			// back to the main panel.
			game.Until(() => mConsole.ToString().Contains("(Feedback): 牌太慢") && Ui<UIManage>().mMainPanel.activeSelf);
		}
	}

	[Fact]
	public void HelpPagesMoreMenuAndEscape()
	{
		using (TestGame game = Lobby("help1"))
		{
			game.Do("click HelpPanelUI.OnWidgetClick 3");
			GameObject[] pages = Ui<HelpPanelUI>().mHelpDetail.mPages;
			// Widget 3 of the help panel must show page 3 alone, and that page must be visible in
			// the hierarchy, not just active itself.
			Assert.True(pages[3].activeSelf && !pages[2].activeSelf && pages[3].activeInHierarchy);
			MainTopRightBtn menu = Ui<MainTopRightBtn>();
			game.Do("click MainTopRightBtn.OnMoreClick");
			// The menu counts as open only once the scale tween has fully finished (tweenFactor
			// 1).
			game.Until(() => menu.mTweenTopRight[0].gameObject.activeSelf && menu.mTweenScaleRight[0].tweenFactor == 1);
			game.Do("click MainTopRightBtn.OnMoreClick");
			game.Until(() => !menu.mTweenTopRight[0].gameObject.activeSelf);
			game.Do("key Escape");
			game.Until(() => game.Dialog == "您确定退出游戏吗？");
			game.Do("click MessageBox.OnOkClick");
			// OK on the exit dialog asks the application to quit.
			Assert.True(Application.quitRequested);
		}
	}
}
