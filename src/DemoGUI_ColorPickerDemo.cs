/*
 * Draws two small labels near the top-right corner of the screen on each GUI pass. They are 180
 * pixels wide, sit 20 pixels apart and use a 12-point label style.
 */
using UnityEngine;

public class DemoGUI_ColorPickerDemo : MonoBehaviour {

	float cameraDistance = 0.7f;
	void Start(){
		cameraDistance = GetComponent<Camera>().orthographicSize;
	}

	void OnGUI () {

		GUIStyle guist = new GUIStyle(GUI.skin.label);
		guist.fontSize = 12;
		GUI.Label(new Rect(Screen.width-180,10,180,80),"Copyright (C) Color Picker Author",guist);
		GUI.Label(new Rect(Screen.width-180,30,180,80),"Website http://colorpicker.example",guist);
	}

}
