// Stand-in for the colour-picker asset: a picker draws itself from its OnGUI unless an external drawer does.
using UnityEngine;

public class ColorPicker : MonoBehaviour
{
	public int drawOrder;
	public bool useExternalDrawer;

	void OnGUI()
	{
		if (!useExternalDrawer) _DrawGUI();
	}

	public void _DrawGUI()
	{
		GUI.Label(new Rect(0, 0, 200, 20), "ColorPicker " + name);
	}
}
