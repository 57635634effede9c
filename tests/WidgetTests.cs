/*
 * Checks small widgets after login: a friend entry whose click raises an alert, opens the request
 * panel or opens the profile depending on status and direction, deletion that reaches the server
 * once, the Mazo number display with its sounds, and text setters on several headers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WidgetTests : GameTest
{
	public WidgetTests()
	{
		Login();
	}

	/// <summary>
	/// Reuses the single FriendItem in the scene, setting name, status and direction before each
	/// case.
	/// </summary>
	static FriendItemListScript Friend(string pName, int pStatus, string pFromTo = "")
	{
		FriendItemListScript tFriend = Get<FriendItemListScript>("FriendItem");
		tFriend.SetPlayerName(pName);
		tFriend.SetStatus(pStatus);
		tFriend.SetFromTo(pFromTo);
		return tFriend;
	}

	[Fact]
	public void FriendEntryClickBranches()
	{
		// STATUS_REQUEST with FROM only alerts on click, with TO it opens PanelFriendRequest, and
		// a friend opens PanelProfilPlayer.
		Friend("bob", FriendItemListScript.STATUS_REQUEST, "FROM").SetRoomName("lobby");
		Assert.Equal(Color.grey, Get<Image>("FriendItem/UIImageStatus").color);
		Assert.Equal("[lobby]", TextOf("FriendItem/UITextRoom"));
		Run("click FriendItem");
		Assert.Contains("en attente", TextOf("PanelAlert/TextDescription"));
		Friend("carol", FriendItemListScript.STATUS_REQUEST, "TO").SetRequestID(9);
		Run("click FriendItem");
		Assert.True(IsShown("PanelFriendRequest"));
		Assert.Equal("carol", TextOf("PanelFriendRequest/UITextPlayername"));
		Friend("dan", FriendItemListScript.STATUS_FRIEND).SetIsOnline(FriendItemListScript.IS_ONLINE);
		Assert.Equal(Color.green, Get<Image>("FriendItem/UIImageStatus").color);
		Run("click FriendItem");
		Assert.True(IsShown("PanelProfilPlayer"));
		Assert.Equal("dan", TextOf("PanelProfilPlayer/UITextPlayername"));
	}

	[Fact]
	public void DeleteReachesTheServerOnce()
	{
		Friend("bob", FriendItemListScript.STATUS_FRIEND);
		Run("click FriendItem/UISmallButtonDelete");
		Assert.Equal("Suppression d'ami OK", TextOf("PanelAlert/TextDescription"));
		// Once deleted the button is disabled; re-enabling it by hand and clicking must not reach
		// the server again, so the placeholder alert stays.
		Assert.False(Get<Button>("FriendItem/UISmallButtonDelete").interactable);
		PanelAlert.Alert("-");
		Get<Button>("FriendItem/UISmallButtonDelete").interactable = true;
		Run("click FriendItem/UISmallButtonDelete");
		Assert.Equal("-", TextOf("PanelAlert/TextDescription"));
	}

	[Fact]
	public void MazoDigitsAndTheSoundSetting()
	{
		HeaderMazoScript tMazo = Get<HeaderMazoScript>("/HeaderMazo");
		tMazo.SetNumberOver(123, GameObject.Find("/Canvas").transform);
		Run("wait 1.5");
		MazoNumberScript[] tDigits = tMazo.GetComponentsInChildren<MazoNumberScript>();
		// 123 is drawn as three digit sprites at x -0.2, 0.15 and 0.5, each 0.35 apart, the middle
		// one showing 2.
		Assert.Equal(new[] { -0.2f, 0.15f, 0.5f }, tDigits.Select(d => (float)System.Math.Round(d.transform.localPosition.x, 2)));
		Assert.Equal("Mazo_Number_2", tDigits[1].GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(Vector3.one, tDigits[0].transform.localScale);
		Assert.True(tMazo.audioMazoUp.isPlaying);
		// Only the second settings field differs: with 1|0 a loss shows the mazo sprite but plays
		// nothing, with 1|1 it plays at volume 0.15.
		AccountManager.GetInstance().settings = "1|0";
		tMazo.SetNumberOver(-1, GameObject.Find("/Canvas").transform);
		Assert.Equal("mazo", tMazo.GetComponentsInChildren<SpriteRenderer>().Last().sprite.name);
		Assert.False(tMazo.audioMazoLose.isPlaying);
		AccountManager.GetInstance().settings = "1|1";
		tMazo.SetNumberOver(-1, GameObject.Find("/Canvas").transform);
		Assert.Equal(0.15f, tMazo.audioMazoLose.volume);
		Assert.True(tMazo.audioMazoLose.isPlaying);
	}

	[Fact]
	public void SmallWidgetsShowWhatTheyAreGiven()
	{
		Get<HackAlertScript>("HackAlert").SetText("Triche");
		Assert.Equal("Triche", TextOf("HackAlert"));
		Get<HeaderSmileyScript>("/HeaderSmiley").SetSmiley("sad");
		Assert.Equal("sad", Get<SpriteRenderer>("/HeaderSmiley/ImageSmiley").sprite.name);
		Get<ButtonDifficultyQuest>("ButtonDifficultyQuest").SetPriceGainDiamond(3, 5);
		Assert.Equal(" (Gain 5)", TextOf("ButtonDifficultyQuest/UITextDifficulty"));
		Assert.Equal("3", TextOf("ButtonDifficultyQuest/UITextPrice"));
	}
}
