/*
 * Only registers its instance. Start hides the panel, so it exists but stays invisible until
 * shown.
 */
using UnityEngine;

public class PanelForgotPassword : PanelBasic {

	#region Attributes
	private static PanelForgotPassword _instance;
	#endregion

	#region Methods

	public static PanelForgotPassword GetInstance() {
		return _instance;
	}

	void Start () {
		_instance = this;
		HideMe();
	}

	#endregion
}
