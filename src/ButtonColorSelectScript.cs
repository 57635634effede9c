/*
 * On click, applies the colour of this swatch's ImageColor child to the picker button the colour
 * selection panel currently holds; a picker must be set there first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonColorSelectScript : MonoBehaviour {

    #region Attributes

    #endregion

    #region Methods

    // Use this for initialization
    void Start () {
        var tButton = this.GetComponent<Button>();
        tButton.onClick.AddListener(() =>
        {
            PanelColorSelect.GetInstance().GetCurrentGameObject().GetComponent<ButtonColorPicker>().SetColor(this.transform.FindChild("ImageColor").GetComponent<Image>().color);
        });
    }

    // Update is called once per frame
    void Update () {
	
	}

    #endregion
}
