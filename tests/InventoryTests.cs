/*
 * Checks the inventory bar after alice enters CountrysideMap: slot contents from the account, the
 * drag preview, the action button, and dropped objects that either push the character away or are
 * picked back up by their owner.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InventoryTests : GameTest
{
	public InventoryTests()
	{
		EnterMap();
	}

	/// <summary>
	/// activeSelf ignores the parents, so the badge counts as shown whenever its own object is
	/// active.
	/// </summary>
	static bool BadgeShown(string pSlot) { return Engine.Find(pSlot + "/ClipQuantity", true).activeSelf; }

	[Fact]
	public void SlotsHoldTheAccountsInventory()
	{
		Assert.Equal("bomb", Get<Image>("Slot0/Image").sprite.name);
		Assert.Equal("BOMB_JUMPING", Get<ButtonInventoryItemScript>("Slot0").GetType());
		Assert.Equal(5, Get<ButtonInventoryItemScript>("Slot0").GetMax());
		Assert.Equal(20, Get<ButtonInventoryItemScript>("Slot0").GetPrice());
		Assert.Equal("x3", TextOf("Slot0/ClipQuantity/Text"));
		Assert.True(BadgeShown("Slot0"));
		Assert.False(BadgeShown("Slot1"));
		Assert.Equal("item_3", Get<Image>("Slot2/Image").sprite.name);
		Assert.Equal(0f, Get<Image>("Slot3/Image").color.a);
		Assert.False(BadgeShown("Slot3"));
	}

	[Fact]
	public void DraggingShowsAPreviewUntilReleased()
	{
		Run("call Slot0 ButtonInventoryItemScript.SetEnableDrag true", "down Slot0", "drag Slot0 100 200");
		GameObject tPreview = GameObject.Find("/Canvas/PreviewItem(Clone)");
		Assert.Equal(new Vector3(100, 200, 0), tPreview.transform.position);
		Assert.Equal("bomb", tPreview.GetComponent<Image>().sprite.name);
		Run("up Slot0");
		Assert.Null(GameObject.Find("/Canvas/PreviewItem(Clone)"));
	}

	[Fact]
	public void ActionButtonSpeaksInTheChat()
	{
		Run("up ButtonAction");
		Assert.Equal("alice: Bonjour tout le monde!\n", TextOf("PanelChat/UITextChat"));
	}

	[Fact]
	public void DroppedBombPushesTheCharacterAway()
	{
		Run("move Character_alice 10 1", "click Slot0", "move Character_alice 13 1");
		Assert.Equal("x2", TextOf("Slot0/ClipQuantity/Text"));
		Assert.Equal("Objet de alice", Engine.Find("MapPlayerObject(Clone)/Text", true).GetComponent<TextMesh>().text);
		// A client joining while the object exists gets its sprite, owner and type by RPC; by the
		// end of the 2.2 s wait the object is gone and alice has been pushed.
		Assert.Contains("RPC RPCSetSprite on MapPlayerObject(Clone) to carol: 1, bomb, alice, BOMB_JUMPING, True", Output("join carol", "wait 2.2"));
		Vector2 tVelocity = Get<Rigidbody2D>("Character_alice").velocity;
		// Expected push: (15 - 3) * 150 = 1800, times 2.5 and the 0.02 s step gives 90 on x; 0.4 *
		// 1800 * 0.02 gives 14.4 on y, each to three decimals.
		Assert.Equal((15 - 3) * 150 * 2.5f * 0.02f, tVelocity.x, 3);
		Assert.Equal(0.4f * (15 - 3) * 150 * 0.02f, tVelocity.y, 3);
		Assert.Null(GameObject.Find("MapPlayerObject(Clone)"));
	}

	[Fact]
	public void OwnerPicksTheObjectBackUp()
	{
		Run("click Slot1", "wait 0.3");
		Assert.Equal(0, Get<ButtonInventoryItemScript>("Slot1").GetQuantity());
		// Slot1's object lands at x -3 with the quantity at 0; the owner's click on it restores 1.
		Assert.Equal(-3f, GameObject.Find("MapPlayerObject(Clone)").transform.position.x, 3);
		Run("send MapPlayerObject(Clone) OnMouseUp");
		Assert.Null(GameObject.Find("MapPlayerObject(Clone)"));
		Assert.Equal(1, Get<ButtonInventoryItemScript>("Slot1").GetQuantity());
	}
}
