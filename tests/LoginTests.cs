/*
 * Checks the login panel against the test GameServer. A good login loads LoadMap with the account
 * data; refused or failing logins raise an alert and may re-enable the button; a jailed account
 * goes to Jail; the session box and queued alerts survive a restart.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LoginTests : GameTest
{
	[Fact]
	public void LoginReachesTheWorldMap()
	{
		Login();
		AccountManager tAccount = AccountManager.GetInstance();
		Assert.Equal(1, tAccount.user_id);
		Assert.Equal("a1b2c3d4", tAccount.security_key);
		Assert.Equal("1_3|2_1|3_2", tAccount.inventory);
		Assert.Equal(12, (int)tAccount.diamonds);
		Assert.StartsWith("1|SkinCharacter_CandyRabbit|", tAccount.skin);
		Assert.Equal("LoadMap", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("/CanvasAndroid"));
		Assert.True(IsShown("PanelWorldMap"));
		// The button text is 0 here; MapTests shows it at 1 once another client is in that room.
		Assert.Equal("0", TextOf("PanelWorldMap/CountrysideMap/Text"));
	}

	[Theory]
	[InlineData("alice", "wrong", "incorrect", true)]
	[InlineData("", "secret", "remplir tous les champs", true)]
	[InlineData("banned", "banned", "Banni", false)]
	public void RefusedLoginAlerts(string pUser, string pPassword, string pAlert, bool pCanRetry)
	{
		Login(pUser, pPassword);
		Assert.Contains(pAlert, TextOf("PanelAlert/TextDescription"));
		// pCanRetry tells whether the connection button is usable again; a banned account leaves
		// it disabled.
		Assert.Equal(pCanRetry, Get<Button>("PanelLogin/UIButtonConnection").interactable);
		Assert.Equal("Login", Application.loadedLevelName);
	}

	[Fact]
	public void JailedAccountIsSentToJail()
	{
		Login("jailed", "jailed");
		Assert.Equal("Jail", Application.loadedLevelName);
		Assert.Equal(3600, AccountManager.GetInstance().jail_delay_left);
		Assert.Equal(7, AccountManager.GetInstance().sanction_id);
		Assert.Equal(4, AccountManager.GetInstance().user_id);
	}

	[Fact]
	public void OlderClientIsAskedToUpdate()
	{
		// A second server, built with version 9.0, replaces the URL_PHP address for this test
		// only; the base server keeps running until Dispose.
		GameServer tServer = new GameServer(null, "9.0");
		Environment.SetEnvironmentVariable("URL_PHP", tServer.Start());
		Login();
		tServer.Stop();
		Assert.Contains("nouvelle version", TextOf("PanelAlert/TextDescription"));
		Assert.True(Get<Button>("PanelLogin/UIButtonConnection").interactable);
	}

	[Fact]
	public void UnreachableServerAlerts()
	{
		// With the server stopped first, the login request cannot get through.
		server.Stop();
		Login();
		Assert.Contains("Impossible de communiquer", TextOf("PanelAlert/TextDescription"));
		Assert.True(Get<Button>("PanelLogin/UIButtonConnection").interactable);
	}

	[Theory]
	[InlineData("OnFailedToConnectToPhoton")]
	[InlineData("OnCustomAuthenticationFailed")]
	public void RefusedGameServerLetsTheUserRetry(string pCallback)
	{
		Run("type PanelLogin/UIInputFieldUsername alice", "type PanelLogin/UIInputFieldPassword secret", "click PanelLogin/UIButtonConnection");
		// The button stays disabled while the game-server connection is pending; each refusal
		// callback, called directly with a reason, enables it again.
		Assert.False(Get<Button>("PanelLogin/UIButtonConnection").interactable);
		Engine.Call(Get<PanelLogin>("PanelLogin"), pCallback, "refused");
		Assert.True(Get<Button>("PanelLogin/UIButtonConnection").interactable);
	}

	[Fact]
	public void TickedSessionIsRememberedUntilUnticked()
	{
		Run("toggle PanelLogin/UICheckboxSession on");
		Login();
		// Game.Start restarts within the same test, so the fields must come back from the saved
		// session.
		Game.Start();
		Assert.Equal("alice", Get<InputField>("PanelLogin/UIInputFieldUsername").text);
		Assert.Equal("secret", Get<InputField>("PanelLogin/UIInputFieldPassword").text);
		Assert.True(Get<Toggle>("PanelLogin/UICheckboxSession").isOn);
		Run("toggle PanelLogin/UICheckboxSession off");
		Login();
		Game.Start();
		Assert.Equal("", Get<InputField>("PanelLogin/UIInputFieldUsername").text);
		Assert.False(Get<Toggle>("PanelLogin/UICheckboxSession").isOn);
	}

	[Fact]
	public void PanelButtonsTabAndAlertAfterRestart()
	{
		Run("click PanelLogin/UIButtonRegister", "click PanelLogin/UIInputFieldUsername", "key Tab");
		Assert.True(IsShown("PanelRegister"));
		Assert.Equal("UIInputFieldPassword", EventSystem.current.currentSelectedGameObject.name);
		// An alert queued with AlertAfterRestart shows only at the next Game.Start, which then
		// clears the queue.
		PanelAlert.AlertAfterRestart("Mis à jour");
		Game.Start();
		Assert.Equal("Mis à jour", TextOf("PanelAlert/TextDescription"));
		Assert.Null(PanelAlert.alertAfterRestart);
	}
}
