/*
 * A screen-space bar that follows a world target each frame and shows the fill ratio given to
 * SetRatio.
 */
using UnityEngine;

public class HeaderProgressBar : PanelBasic {

	static HeaderProgressBar _instance;
	public static HeaderProgressBar GetInstance() {
		return _instance;
	}

	GameObject target;
	float positionY;

	void Start () {
		_instance = this;
	}
	
	void Update () {
		if (target != null)
		{
			Vector3 pos = Camera.main.WorldToScreenPoint(target.transform.position);
			// positionY is added after the projection to the screen, so it is an offset in screen
			// pixels, not world units.
			pos.y += positionY;
			transform.position = pos;
		}
	}

	public void SetTarget(GameObject pTarget, float pPositionY) {
		positionY = pPositionY;
		target = pTarget;
	}

	public void SetRatio(float pRatio) {
		transform.FindChild("ImageBar").GetComponent<UnityEngine.UI.Image>().fillAmount = pRatio;
	}
}
