/*
 * Fills a profile panel, hidden at Start, with a player's name and then shows it; callers reach it
 * through the static instance, which stays null until Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Another player's profile.
/// </summary>
public class PanelProfilPlayer : PanelBasic {

	#region Attributes
	private static PanelProfilPlayer _instance;

	public GameObject UITextPlayername;
	#endregion

	#region Methods

	public static PanelProfilPlayer GetInstance() {
		return _instance;
	}

	void Start () {
		_instance = this;
		HideMe();
	}

	public void ShowPlayerProfil(string pPlayername, bool pIsFriend) {
		UITextPlayername.GetComponent<Text>().text = pPlayername;
		ShowMe();
	}

	#endregion
}
