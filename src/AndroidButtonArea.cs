/*
 * Tracks whether a pointer is held on this UI element: pointer down sets the flag, pointer up
 * clears it, and IsPressed reports it for polling.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AndroidButtonArea : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    #region Attributes
    private bool _pressed;

    #endregion

    #region Methods

    public void OnPointerDown(PointerEventData eventData)
	{
		_pressed = true;
	}
	
	public void OnPointerUp(PointerEventData eventData)
	{
		_pressed = false;
	}

	void Update ()
	{

	}

    public bool IsPressed()
    {
        return _pressed;
    }

    #endregion

}
