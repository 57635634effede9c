using UnityEngine;
using UnityEngine.UI;

public class FixInputFieldCaret : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject textObject = transform.FindChild ("Text").gameObject;
		Text text = textObject.GetComponent<Text> ();
		
		// Only the vertical pivot changes, to 1.2, which is above the rect's top; x is kept.
		text.rectTransform.pivot = new Vector2 (text.rectTransform.pivot.x, 1.2f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
