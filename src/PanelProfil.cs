using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's profile with one colour swatch per colour group of the skin. The skin reads
/// "gender|SkinName|group_r_g_b_hidden+group_r_g_b_hidden+...".
/// </summary>
public class PanelProfil : PanelBasic {

	#region Attributes
	private static PanelProfil _instance;

	public ButtonColorPicker[] colorPickers;

	private bool isShownBeforeMapChanging;
	#endregion

	#region Methods

	public static PanelProfil GetInstance() {
		return _instance;
	}

	void Start () {
		_instance = this;
		HideMe();
	}

	/// <summary>
	/// Rewrites the group's entry of the account's skin with the colour and the hidden flag.
	/// </summary>
	public void OnGroupColorChanged(KeyValuePair<int, Color> pGroupColor, bool pIsHidden) {
		string[] tParts = AccountManager.GetInstance().skin.Split('|');
		string[] tGroups = tParts[2].Split('+');
		for (int i = 0; i < tGroups.Length; i++) {
			if (tGroups[i].Split('_')[0] == pGroupColor.Key + "") {
				Color tColor = pGroupColor.Value;
				tGroups[i] = pGroupColor.Key + "_" + tColor.r + "_" + tColor.g + "_" + tColor.b + "_" + pIsHidden;
			}
		}
		tParts[2] = string.Join("+", tGroups);
		AccountManager.GetInstance().skin = string.Join("|", tParts);
	}

	public void PrepareMapChanging() {
		isShownBeforeMapChanging = transform.localScale != Vector3.zero;
		HideMe();
	}

	/// <summary>
	/// Fills each swatch from the skin's groups, in order, and gives the panel back.
	/// </summary>
	public void Ready() {
		string[] tGroups = AccountManager.GetInstance().skin.Split('|')[2].Split('+');
		for (int i = 0; i < colorPickers.Length && i < tGroups.Length; i++) {
			string[] tValues = tGroups[i].Split('_');
			colorPickers[i].SetGroupColor(int.Parse(tValues[0]));
			colorPickers[i].SetInitialColor(new Color(float.Parse(tValues[1]), float.Parse(tValues[2]), float.Parse(tValues[3])));
			colorPickers[i].SetIsHidden(bool.Parse(tValues[4]));
		}
		if (isShownBeforeMapChanging) {
			ShowMe();
		}
	}

	#endregion
}
