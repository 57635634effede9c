/*
 * Splits the account's settings string on '|' and hides the panel before a map change. Ready shows
 * it again only if it was visible before the change.
 */
using UnityEngine;

/// <summary>
/// The account's settings flags, "1" or "0", separated by "|".
/// </summary>
public class PanelSettings : PanelBasic {

	#region Attributes
	private static PanelSettings _instance;

	public const int SETTING_SOUND_EFFECTS = 1;

	private bool isShownBeforeMapChanging;
	#endregion

	#region Methods

	public static PanelSettings GetInstance() {
		return _instance;
	}

	void Start () {
		_instance = this;
		HideMe();
	}

	public string[] GetArraySettings() {
		return AccountManager.GetInstance().settings.Split('|');
	}

	public void PrepareMapChanging() {
		// A zero local scale counts as hidden, so PrepareMapChanging must run before Ready, or
		// Ready uses a stale flag.
		isShownBeforeMapChanging = transform.localScale != Vector3.zero;
		HideMe();
	}

	public void Ready() {
		if (isShownBeforeMapChanging) {
			ShowMe();
		}
	}

	#endregion
}
