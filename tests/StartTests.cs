/*
 * Checks the alert panel on a reset engine set up through Levels.Alert, and the version label on
 * the login panel.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void AlertShowsItsTextAndOkHidesIt()
	{
		Engine.Reset();
		Levels.Alert(null);
		Engine.Frame();
		PanelAlert.Alert("Bonjour");
		Assert.Equal("Bonjour", TextOf("PanelAlert/TextDescription"));
		Assert.True(IsShown("PanelAlert"));
		Run("click PanelAlert/ButtonConfirm");
		Assert.False(IsShown("PanelAlert"));
	}

	[Fact]
	public void LoginLevelShowsTheVersion()
	{
		Assert.Equal("v" + Config.GetVersion(), TextOf("PanelLogin/UITextVersion"));
	}
}
