using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared colour panel: the swatch being coloured, and a preview of its colour.
/// </summary>
public class PanelColorSelect : PanelBasic {

	#region Attributes
	private static PanelColorSelect _instance;

	public GameObject UIImagePreview;

	private GameObject currentGameObject;
	#endregion

	#region Methods

	public static PanelColorSelect GetInstance() {
		return _instance;
	}

	void Start () {
		_instance = this;
		HideMe();
	}

	public void SetCurrentGameObject(GameObject pGameObject) {
		currentGameObject = pGameObject;
	}

	public GameObject GetCurrentGameObject() {
		return currentGameObject;
	}

	public void SetPreviewColor(Color pColor) {
		UIImagePreview.GetComponent<Image>().color = pColor;
	}

	#endregion
}
