/*
 * Checks quests and diamonds on CountrysideMap: a PNJ click opens its quest, quest items are
 * counted until the quest ends, and a diamond is credited once per spawn, even when taken again
 * after re-entering.
 */
using UnityEngine;
using Xunit;

public class QuestTests : GameTest
{
	public QuestTests()
	{
		EnterMap();
	}

	[Fact]
	public void PNJClickOpensItsQuest()
	{
		Run("send PNJ OnMouseUp");
		Assert.True(IsShown("PanelQuestInfo"));
		Assert.Equal("Quête 2", TextOf("PanelQuestInfo/UITextQuest"));
		Assert.Same(Get<PNJContainer>("PNJ"), QuestManager.GetInstance().currentPNJContainer);
		Run("send PNJ OnMouseOver");
		Assert.Equal(0.5f, Get<SpriteRenderer>("PNJ").material.color.a);
		Run("send PNJ OnMouseExit");
		Assert.Equal(1f, Get<SpriteRenderer>("PNJ").material.color.a);
	}

	[Fact]
	public void QuestItemsAreCountedAndEndTheQuest()
	{
		Run("send PNJ OnMouseUp", "call QuestItem1 MapElementDynamic.Take");
		Assert.Equal("Objets: 1", TextOf("PanelQuestInfo/UITextObjects"));
		Assert.Null(GameObject.Find("QuestItem1"));
		// QuestItem2 survives the move to (9, -0.5) but is taken at (9, -1.5), which ends the
		// quest.
		Run("move QuestItem2 9 -0.5");
		Assert.NotNull(GameObject.Find("QuestItem2"));
		Run("move QuestItem2 9 -1.5");
		Assert.Equal("Quête terminée!", TextOf("PanelQuestInfo/UITextQuest"));
		Assert.Null(GameObject.Find("QuestItem2"));
	}

	[Fact]
	public void DiamondIsCreditedOnceForItsSpawn()
	{
		Assert.Equal(new Vector3(5, 2, 0), GameObject.Find("/Diamond_0").transform.position);
		Assert.Contains("RPC RPCDeleteCoin on PanelDiamonds to bob: alice, SpawnDiamond0, 0, True", Output("join bob", "call Diamond_0 MapElementDynamicDiamond.Take"));
		// Taking Diamond_0 adds one to alice's 12.
		Assert.Equal(13, (int)AccountManager.GetInstance().diamonds);
		Assert.Null(GameObject.Find("/Diamond_0"));
		Assert.Contains("RPCSetDiamonds on PanelDiamonds to carol: SpawnDiamond1, 1", Output("join carol"));
	}

	[Fact]
	public void DiamondAlreadyCreditedIsTakenBack()
	{
		Run("call Diamond_0 MapElementDynamicDiamond.Take", "call MapManager MapManager.GoToLobby", "wait 0.5", "click PanelWorldMap/CountrysideMap", "wait 1");
		Get<MapElementDynamicDiamond>("/Diamond_0").Take();
		// Taking it again after re-entering first counts 14, then after the 0.1 s wait drops back
		// to 13, as this spawn was already credited.
		Assert.Equal(14, (int)AccountManager.GetInstance().diamonds);
		Run("wait 0.1");
		Assert.Equal(13, (int)AccountManager.GetInstance().diamonds);
		Assert.Null(GameObject.Find("/Diamond_0"));
	}
}
