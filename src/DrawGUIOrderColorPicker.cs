/*
 * Collects color pickers, sorts them by drawOrder from high to low, flags each for external
 * drawing and then draws them itself on each GUI pass, so lower-order pickers are drawn later and
 * sit on top.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class DrawGUIOrderColorPicker : MonoBehaviour {

	public ColorPicker[] colorPicker;
	public bool loadFromScene = true;
	
	List <ColorPicker> mColorPickerList;
	void Start () {
		if (loadFromScene) {
			colorPicker = FindObjectsOfType<ColorPicker> ();
		}
		
		mColorPickerList = new List<ColorPicker> ();
		mColorPickerList.AddRange (colorPicker);
		// Example: draw orders 1, 3, 2 end up as 3, 2, 1 after the reverse, so the picker with
		// order 1 is drawn last.
		mColorPickerList = mColorPickerList.OrderBy (item => item.drawOrder).ToList ();
		mColorPickerList.Reverse ();
		
		mColorPickerList.CopyTo (colorPicker);
		foreach (ColorPicker item in mColorPickerList) {
			item.useExternalDrawer = true;
		}
	}
	
	void OnGUI () {

		foreach (ColorPicker item in mColorPickerList)
		{
			item._DrawGUI();
		}
	}
}
