using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bar with its "ImageBar" filled by SetRatio and its "Text" set by SetText.
/// </summary>
public class ProgressBar : MonoBehaviour {

	#region Methods

	public void SetText(string pText) {
		transform.FindChild("Text").GetComponent<Text>().text = pText;
	}

	public void SetRatio(float pRatio) {
		transform.FindChild("ImageBar").GetComponent<Image>().fillAmount = pRatio;
	}

	#endregion
}
