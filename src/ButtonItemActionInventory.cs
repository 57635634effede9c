/*
 * Labels a button with an action text and, on pointer release, sends that same text to the chat
 * panel as a macro.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

public class ButtonItemActionInventory : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    #region Attributes
    private string type;
    public GameObject UITextAction;
    #endregion

    #region Methods

    // Use this for initialization
    void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void SetTypeAction(string pType)
    {
        // The type serves as both the visible label and the macro text sent.
        this.type = pType;
        this.UITextAction.GetComponent<Text>().text = this.type;
    }

    public void OnPointerDown(PointerEventData data)
    {

    }

    public void OnPointerUp(PointerEventData data)
    {
        PanelChat.GetInstance().SendMacroText(type);
    }

    public void OnDrag(PointerEventData data)
    {
        
    }
    #endregion
}
