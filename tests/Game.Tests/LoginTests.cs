/*
 * Checks the login scene end to end against the test server: registration, start-up auto login,
 * input checks, lost and missing connections, being kicked by a second login, and version prompts.
 * Each test makes its own TestGame. SecondClient is a bare network driver that logs in as an
 * existing account from outside the game. Text checks go through game.Dialog, which several tests
 * poll because the server answers asynchronously.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LoginTests
{
	[Fact]
	public void RegisterLogsInToMainSceneAndWritesLoginFile()
	{
		using (TestGame game = new TestGame())
		{
			game.Register("alice1", "abc123");
			Assert.Equal("alice1", GameManager.msPlayerData.GetPlayerInfo().strNicName);
			Assert.NotEqual(0u, Net.msInstance.GetAccID());
			// Registration leaves a Login.cf file in the persistent data folder.
			// StartUpLogsInFromLoginFile relies on that file.
			Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Login.cf")));
		}
	}

	[Fact]
	public void StartUpLogsInFromLoginFile()
	{
		using (TestGame game = new TestGame())
		{
			game.Register("bob22", "pw123");
			uint id = Net.msInstance.GetAccID();
			// Start boots again, and the client logs in from the saved file with no input.
			game.Start();
			game.Until(() => Application.loadedLevelName == "MainScene");
			Assert.Equal(id, Net.msInstance.GetAccID());
		}
	}

	[Fact]
	public void LoginChecksInputAndRefusesWrongPassword()
	{
		using (TestGame game = new TestGame())
		{
			game.Until(() => Application.loadedLevelName == "LoginScene");
			game.Do("click LoginFunction.OnLLoginClick");
			Assert.Equal("帐户名不能为空", game.Dialog);
			game.Do("type LoginFunction.mLoginAcount nobody");
			game.Do("click LoginFunction.OnLLoginClick");
			Assert.Equal("密码不能为空", game.Dialog);
			game.Do("type LoginFunction.mLoginCode bad");
			game.Do("click LoginFunction.OnLLoginClick");
			// The wrong password is only known once the server replies, so the dialog is polled
			// and the account id stays 0.
			game.Until(() => game.Dialog == "登录失败，帐户名或密码错误");
			Assert.Equal(0u, Net.msInstance.GetAccID());
		}
	}

	/// <summary>
	/// Each row gives name, password, repeated password and the expected refusal. They cover empty
	/// name, non-alphanumeric name, digits-only name, names and passwords shorter than 3, and
	/// mismatched passwords.
	/// </summary>
	[Theory]
	[InlineData("", "abc", "abc", "帐户名不能为空")]
	[InlineData("ab_c", "abc", "abc", "帐户名只能是字母或数字")]
	[InlineData("12345", "abc", "abc", "帐户名必须含有字母")]
	[InlineData("ab", "abc", "abc", "帐户名长度不正确，请输入3-10位字符")]
	[InlineData("abc", "ab", "ab", "密码长度不正确，请输入3-10位字符")]
	[InlineData("abc", "abc", "abd", "两次输入的密码不一致，请重新输入")]
	public void RegisterRefusesBadInput(string name, string pw, string pw2, string message)
	{
		using (TestGame game = new TestGame())
		{
			game.Until(() => Application.loadedLevelName == "LoginScene");
			game.Do("type LoginFunction.mRegisterAcount " + name);
			game.Do("type LoginFunction.mRegisterCode " + pw);
			game.Do("type LoginFunction.mRegisterCode2 " + pw2);
			game.Do("click LoginFunction.OnRegisterOk");
			// All of these are refused locally, so the dialog is already set when Do returns.
			Assert.Equal(message, game.Dialog);
		}
	}

	[Fact]
	public void RegisterRefusesTakenName()
	{
		using (TestGame game = new TestGame())
		{
			game.Register("carol", "abc");
			Net.msInstance.LogOut();
			game.Until(() => Application.loadedLevelName == "LoginScene");
			// Waits until the network state reads 0 again after logout, so the registration
			// request is actually sent.
			game.Until(() => Net.msInstance.GetNetState() == 0);
			game.Do("type LoginFunction.mRegisterAcount carol");
			game.Do("type LoginFunction.mRegisterCode abc");
			game.Do("type LoginFunction.mRegisterCode2 abc");
			game.Do("click LoginFunction.OnRegisterOk");
			game.Until(() => game.Dialog == "注册失败, 已经存在相同的帐户名");
		}
	}

	[Fact]
	public void QuickRegisterShowsAccountAndLogsIn()
	{
		using (TestGame game = new TestGame())
		{
			game.Until(() => Application.loadedLevelName == "LoginScene");
			game.Do("click LoginFunction.OnQuikeRegister");
			// The dialog is checked only for its prefix, since the rest of the text is account
			// details made by the server.
			game.Until(() => game.Dialog != null && game.Dialog.StartsWith("一键注册成功"));
			game.Do("click MessageBox.OnOkClick");
			game.Until(() => Application.loadedLevelName == "MainScene");
		}
	}

	[Fact]
	public void LostConnectionSavesPlayerFileAndOffersReconnect()
	{
		using (TestGame game = new TestGame())
		{
			game.Register("frank", "abc");
			uint id = Net.msInstance.GetAccID();
			// Stopping the server cuts the live connection. The client then saves a file named
			// after its account id.
			game.mServer.Stop();
			game.Until(() => game.Dialog == "与服务器失去链接，需要重新登录");
			Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, id + ".cf")));
			game.Do("click MessageBox.OnOkClick");
			game.Until(() => game.Dialog == "连接服务器失败，重新连接");
		}
	}

	[Fact]
	public void StartWithNoServerOffersRetryUntilItIsUp()
	{
		using (TestGame game = new TestGame())
		{
			// The port is saved so the same address can be booted and the server restarted there
			// later.
			int port = game.mServer.Port;
			game.mServer.Stop();
			// Engine.Reset clears the running game, and Boot starts a new run pointed at the
			// stopped server.
			Engine.Reset();
			Scenes.Boot("127.0.0.1", port, "1.0");
			game.Until(() => game.Dialog == "与服务器失去链接，需要重新登录");
			game.Do("click MessageBox.OnOkClick");
			game.Until(() => game.Dialog == "连接服务器失败，重新连接");
			game.mServer.Start(port);
			// After the restart, OK on the retry dialog reconnects. The test passes when the state
			// reads 0 and no dialog is left.
			game.Do("click MessageBox.OnOkClick");
			game.Until(() => Net.msInstance.GetNetState() == 0 && game.Dialog == null);
		}
	}

	/// <summary>
	/// A bare network driver that logs in as soon as it reaches the login server. It has no scene,
	/// so the test pumps it through Service.
	/// </summary>
	class SecondClient : NetWork.NetDriver
	{
		public override void OnConnectLoginServerSucessful()
		{
			Login();
		}
	}

	[Fact]
	public void LoginElsewhereKicksFirstClientToLoginScene()
	{
		using (TestGame game = new TestGame())
		{
			game.Register("gina", "abc");
			SecondClient other = new SecondClient();
			other.mLoginIp = "127.0.0.1";
			other.mLoginPort = game.mServer.Port;
			// Uses the same name and password as the account registered in the game, so the server
			// treats it as a second login for that account.
			other.SetAccountInfo(1, "gina", "abc");
			other.Connect();
			// The second client is serviced inside the poll, because nothing else drives it while
			// the game waits for the kick dialog.
			game.Until(() => { other.Service(); return game.Dialog == "您的账号在异地登陆，为保障您的账号安全，请您重新登陆"; });
			game.Until(() => Application.loadedLevelName == "LoginScene");
			// The second client ends up logged in, while the first is returned to the login scene.
			Assert.NotEqual(0u, other.GetAccID());
			other.Release();
		}
	}

	[Theory]
	[InlineData("must", true)]
	[InlineData("", false)]
	public void NewerServerVersionOffersUpdate(string update, bool cancelQuits)
	{
		using (TestGame game = new TestGame("version=2.0", "update=" + update))
		{
			game.Register("hugo1", "abc");
			game.Until(() => game.Dialog == "您的版本不是最新，请点击确定下载最新版本");
			game.Do("click MessageBox.OnCancelClick");
			Assert.Equal(cancelQuits, Application.quitRequested);
		}
	}
}
