using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The image of an item being dragged.
/// </summary>
public class PreviewItemScript : MonoBehaviour {

	#region Attributes
	private int itemID;
	#endregion

	#region Methods

	public void SetItemImage(Sprite pSprite, int pItemID) {
		itemID = pItemID;
		GetComponent<Image>().sprite = pSprite;
	}

	#endregion
}
