/*
 * Checks moving between maps: the world-map button joins a room named BBLV3_ plus the map, places
 * alice and sets the cameras; an exit loads the next map after a progress bar unless the character
 * moves; a newcomer receives skin and diamonds by RPC.
 */
using UnityEngine;
using UnityStandardAssets._2D;
using Xunit;

public class MapTests : GameTest
{
	[Fact]
	public void WorldMapButtonPlacesTheCharacterAtItsEntry()
	{
		Login();
		// bob joins the CountrysideMap room first, so its button counts 1 before alice enters.
		Run("join bob BBLV3_CountrysideMap", "wait 0.1");
		Assert.Equal("1", TextOf("PanelWorldMap/CountrysideMap/Text"));
		Run("click PanelWorldMap/CountrysideMap", "wait 1");
		GameObject tCharacter = GameObject.Find("/Character_alice");
		Assert.Equal(new Vector3(2, 1, 0), tCharacter.transform.position);
		Assert.False(tCharacter.GetComponent<PlatformerCharacter2D>().IsFacingRight());
		Assert.Equal("BBLV3_CountrysideMap", PhotonNetwork.room.name);
		Assert.False(IsShown("PanelWorldMap"));
		Assert.Same(tCharacter.transform, Camera.main.GetComponent<Camera2DView>().target);
		Assert.True(GameObject.Find("/CameraRenderTextureCharacter").GetComponent<Camera2DFollow>().enabled);
		Assert.True(Get<UnityEngine.UI.Button>("PanelSaveGame/UIButtonSave").interactable);
		Run("call MapManager MapManager.GoToLobby", "wait 0.1");
		Assert.Null(PhotonNetwork.room);
		Assert.True(IsShown("PanelWorldMap"));
	}

	[Fact]
	public void ExitWithProgressBarReachesTheNextMap()
	{
		EnterMap();
		string tOutput = Output("join bob", "call ExitToParanormalMap-1 ColliderChangeMap.GoToMap", "wait 1.5");
		// After 1.5 s the bar is at 0.1, to two decimals, and sits 200 screen pixels above the
		// exit's screen position.
		Assert.Equal(0.1f, Get<UnityEngine.UI.Image>("/Canvas/HeaderProgressBar(Clone)/ImageBar").fillAmount, 2);
		Vector3 tAbove = Camera.main.WorldToScreenPoint(GameObject.Find("/ExitToParanormalMap-1").transform.position) + new Vector3(0, 200);
		Assert.Equal(tAbove, GameObject.Find("/Canvas/HeaderProgressBar(Clone)").transform.position);
		// Both outputs are joined before searching for the position RPC to bob, since either wait
		// may print it.
		tOutput += Output("wait 5");
		Assert.Contains("RPC RPCUpdateImmediatePosition on Character_alice to bob", tOutput);
		Assert.Equal("ParanormalMap-1", Application.loadedLevelName);
		Assert.Equal("BBLV3_ParanormalMap-1", PhotonNetwork.room.name);
		Assert.Equal(new Vector3(20, 1, 0), GameObject.Find("/Character_alice").transform.position);
		Assert.Null(GameObject.Find("/Canvas/HeaderProgressBar(Clone)"));
	}

	[Fact]
	public void MovingCancelsTheExit()
	{
		EnterMap();
		// Moving 2 s into the exit removes the bar, and the level stays CountrysideMap past the
		// time the exit took above.
		Run("call ExitToParanormalMap-1 ColliderChangeMap.GoToMap", "wait 2", "move Character_alice 5 1", "wait 0.2");
		Assert.Null(GameObject.Find("/Canvas/HeaderProgressBar(Clone)"));
		Run("wait 5");
		Assert.Equal("CountrysideMap", Application.loadedLevelName);
	}

	[Fact]
	public void NewcomerReceivesTheSkinAndTheDiamonds()
	{
		EnterMap();
		string tOutput = Output("join carol");
		Assert.Contains("RPC RPCSetSkin on Character_alice to carol: " + AccountManager.GetInstance().skin, tOutput);
		// Both spawns go in one RPC: names joined by | and their values 0|1 in the same order.
		Assert.Contains("RPC RPCSetDiamonds on PanelDiamonds to carol: SpawnDiamond0|SpawnDiamond1, 0|1", tOutput);
	}
}
