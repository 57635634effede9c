/*
 * Starts hidden and returns the ProgressBar found on this object or its children, through the
 * static instance set in Start.
 */
using UnityEngine;

public class PanelUpdateGame : PanelBasic {

	#region Attributes
	private static PanelUpdateGame _instance;
	#endregion

	#region Methods

	public static PanelUpdateGame GetInstance() {
		return _instance;
	}

	void Start () {
		_instance = this;
		HideMe();
	}

	public ProgressBar GetProgressBarScript() {
		return GetComponentInChildren<ProgressBar>();
	}

	#endregion
}
