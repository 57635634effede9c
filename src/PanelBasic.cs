using UnityEngine;

/// <summary>
/// Base of every panel. Hiding shrinks the panel to nothing instead of deactivating it, so its
/// scripts keep running and its children can still be looked up.
/// </summary>
public class PanelBasic : MonoBehaviour {

	#region Methods

	public void ShowMe() {
		transform.localScale = Vector3.one;
	}

	public void HideMe() {
		transform.localScale = Vector3.zero;
	}

	public void ToggleMe() {
		if (transform.localScale == Vector3.zero) {
			ShowMe();
		}
		else {
			HideMe();
		}
	}

	#endregion
}
