using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The inventory's slots, filled from the account's inventory "itemID_quantity|itemID_quantity|...".
/// A click on a slot with stock drops its item on the map.
/// </summary>
public class PanelObjectsInventory : PanelBasic {

	#region Attributes
	private static PanelObjectsInventory _instance;
	#endregion

	#region Methods

	public static PanelObjectsInventory GetInstance() {
		return _instance;
	}

	void Start () {
		_instance = this;
		foreach (ButtonInventoryItemScript tSlot in GetComponentsInChildren<ButtonInventoryItemScript>(true)) {
			tSlot.GetComponent<Button>().onClick.AddListener(() => DropItem(tSlot));
		}
	}

	/// <summary>
	/// One slot per inventory entry, in order; the slots left over are emptied.
	/// </summary>
	public void ResetQuantities() {
		string[] tItems = AccountManager.GetInstance().inventory.Split('|');
		ButtonInventoryItemScript[] tSlots = GetComponentsInChildren<ButtonInventoryItemScript>(true);
		for (int i = 0; i < tSlots.Length; i++) {
			if (i < tItems.Length && tItems[i].Length > 0) {
				string[] tValues = tItems[i].Split('_');
				tSlots[i].SetItem(int.Parse(tValues[0]), int.Parse(tValues[1]));
			}
			else {
				tSlots[i].SetQuantity(0);
			}
		}
	}

	public void AddQuantity(int pItemID, int pQuantity) {
		foreach (ButtonInventoryItemScript tSlot in GetComponentsInChildren<ButtonInventoryItemScript>(true)) {
			if (tSlot.GetObjectID() == pItemID) {
				tSlot.AddQuantity(pQuantity);
				return;
			}
		}
	}

	/// <summary>
	/// The object appears at the character, with its facing as instantiation data.
	/// </summary>
	private void DropItem(ButtonInventoryItemScript pSlot) {
		if (!pSlot.HasEnough(1)) {
			return;
		}
		GameObject tCharacter = GameObject.Find("/Character_" + PhotonNetwork.playerName);
		object[] tData = new object[] { tCharacter.GetComponent<PlatformerCharacter2D>().IsFacingRight() };
		GameObject tObject = PhotonNetwork.Instantiate("MapPlayerObject", tCharacter.transform.position, Quaternion.identity, 0, tData);
		string tSpriteName = pSlot.transform.FindChild("Image").GetComponent<Image>().sprite.name;
		tObject.GetComponent<MapPlayerObject>().SendRPCSetSprite(pSlot.GetObjectID(), tSpriteName, PhotonNetwork.playerName, pSlot.GetType());
		pSlot.SubstractOne();
	}

	#endregion
}
