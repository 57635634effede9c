/*
 * Checks account creation through the register panel with a female account zoe: success alerts and
 * allows login, a stopped server alerts, and a mismatched confirmation is refused.
 */
using Xunit;

public class RegisterTests : GameTest
{
	static void Register(string pUser, string pPassword, string pConfirm)
	{
		Run("click PanelLogin/UIButtonRegister", "type PanelRegister/UIInputFieldUsername " + pUser, "type PanelRegister/UIInputFieldMail zoe@example.org",
			"type PanelRegister/UIInputFieldPassword " + pPassword, "type PanelRegister/UIInputFieldPasswordConfirm " + pConfirm,
			"toggle PanelRegister/UIToggleFemale on", "click PanelRegister/UIButtonCreate", "wait 1");
	}

	[Fact]
	public void CreatedAccountLogsIn()
	{
		Register("zoe", "pw1", "pw1");
		Assert.StartsWith("Tout est parfait!", TextOf("PanelAlert/TextDescription"));
		Login("zoe", "pw1");
		// Ticking UIToggleFemale is stored as gender 1.
		Assert.Equal(1, AccountManager.GetInstance().gender);
		Assert.Equal("LoadMap", UnityEngine.Application.loadedLevelName);
	}

	[Fact]
	public void UnreachableServerAlerts()
	{
		server.Stop();
		Register("zoe", "pw1", "pw1");
		Assert.Contains("Impossible de communiquer", TextOf("PanelAlert/TextDescription"));
	}

	[Fact]
	public void DifferentConfirmationIsRefused()
	{
		Register("zoe", "pw1", "pw2");
		Assert.Contains("mots de passe", TextOf("PanelAlert/TextDescription"));
		Login("zoe", "pw1");
		// The mismatched confirmation creates no account, so logging in as zoe fails.
		Assert.Contains("incorrect", TextOf("PanelAlert/TextDescription"));
	}
}
