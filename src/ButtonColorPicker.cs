/*
 * Drives one colour-group slot in a profile colour editor. Clicking it registers the button with
 * the shared colour selection panel and toggles that panel. A chosen colour comes back through
 * SetColor, which shows it, reports it as visible to the profile panel with the group ID, and
 * updates the preview. The visibility toggle resends the current colour with a hidden flag taken
 * from the toggle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ButtonColorPicker : MonoBehaviour
{
    #region Attributes

    /// <summary>
    /// Group ID sent with every colour change; it stays 0 until SetGroupColor is called.
    /// </summary>
    private int colorGroupID;

    private GameObject targetGameObject;

    public GameObject UIToggle;
    public GameObject UIImage;

    #endregion

    #region Methods

    // Use this for initialization
    void Start ()
    {
        var tButton = this.GetComponent<Button>();
        tButton.onClick.AddListener(() =>
        {
            PanelColorSelect.GetInstance().SetCurrentGameObject(tButton.gameObject);
            PanelColorSelect.GetInstance().ToggleMe();
        });

        this.UIToggle.GetComponent<Toggle>().onValueChanged.AddListener((a) =>
        {
            SetHiddenColor(this.UIImage.GetComponent<Image>().color);
        });
    }

    void Update ()
    {
	
	}

    public void SetGroupColor(int pGroupID)
    {
        colorGroupID = pGroupID;
    }

    public void SetIsHidden(bool isHidden)
    {
        // Toggle on means visible, so the flag is inverted. A change in value fires the listener,
        // which reports the colour again.
        this.UIToggle.GetComponent<Toggle>().isOn = !isHidden;
    }

    public void SetHideShowToggle(bool pVisible)
    {
        this.UIToggle.gameObject.SetActive(pVisible);
    }

    public bool IsHideShowToggleActive()
    {
        return this.UIToggle.gameObject.GetActive();
    }

    public void SetColor(Color pColor)
    {
        bool isHidden = false;

        this.UIImage.GetComponent<Image>().color = pColor;
        KeyValuePair<int, Color> tKeyValuePair = new KeyValuePair<int, Color>(colorGroupID, pColor);

        PanelProfil.GetInstance().OnGroupColorChanged(tKeyValuePair, isHidden);

        // Update Preview Panel
        PanelColorSelect.GetInstance().SetPreviewColor(pColor);
        this.UIToggle.GetComponent<Toggle>().isOn = !isHidden;
    }

    private void SetHiddenColor(Color pColor)
    {
        bool isHidden = !UIToggle.GetComponent<Toggle>().isOn;
        
        this.UIImage.GetComponent<Image>().color = pColor;
        KeyValuePair<int, Color> tKeyValuePair = new KeyValuePair<int, Color>(colorGroupID, pColor);

        PanelProfil.GetInstance().OnGroupColorChanged(tKeyValuePair, isHidden);
    }

    public void SetInitialColor(Color pColor)
    {
        // Forces full opacity and updates only the swatch, without notifying the profile or the
        // preview.
        pColor.a = 1f;
        this.UIImage.GetComponent<Image>().color = pColor;
    }
    #endregion
}
