/*
 * Enables or disables the save button through the static instance; unlike the hidden panels, this
 * one is not hidden at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSaveGame : PanelBasic {

	#region Attributes
	private static PanelSaveGame _instance;

	public GameObject UIButtonSave;
	#endregion

	#region Methods

	public static PanelSaveGame GetInstance() {
		return _instance;
	}

	void Start () {
		_instance = this;
	}

	public void SetEnable(bool pEnable) {
		UIButtonSave.GetComponent<Button>().interactable = pEnable;
	}

	#endregion
}
