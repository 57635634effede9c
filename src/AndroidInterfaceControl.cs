using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Turns on-screen buttons, upward swipes and device shakes into CrossPlatformInput's horizontal
/// axis and jump button.
/// </summary>
public class AndroidInterfaceControl : MonoBehaviour {

    #region Attributes

    public string horizontalAxisName = "Horizontal"; // The name given to the horizontal axis for the cross platform input
	public string verticalAxisName = "Vertical"; // The name given to the vertical axis for the cross platform input
	public string jumpAxisName = "Jump";

	private float filter = 5F;

    private float speed = 6.0F; // The speed of object movement in the Y axis

	private CrossPlatformInputManager.VirtualAxis m_HorizontalVirtualAxis; // Reference to the joystick in the cross platform input
	private CrossPlatformInputManager.VirtualAxis m_VerticalVirtualAxis; // Reference to the joystick in the cross platform input
	
	

	private Vector3 accel;
	private float accelerometerUpdateInterval = 1.0f / 60.0f;
	private float lowPassKernelWidthInSeconds = 1.0f;
	private float lowPassFilterFactor;
	private float shakeDetectionThreshold = 2.0f;
	private Vector3 lowPassValue = Vector3.zero;
	private Vector3 acceleration;
	private Vector3 deltaAcceleration;

    public GameObject buttonLeft;
    public GameObject buttonRight;
    public GameObject buttonJump;
    public GameObject UITextDebug;

    static private AndroidInterfaceControl _instance;

    #endregion

    #region Methods

    /// <summary>
    /// Returns null until an instance has run Start.
    /// </summary>
    static public AndroidInterfaceControl GetInstance()
    {
        return _instance;
    }

    void Awake ()
    {
        
    }

    // Use this for initialization
    void Start()
    {
		// custom sensor setup
		lowPassKernelWidthInSeconds = 0.1f;
		// set the low pass filter factor, based on the class kernel width
		lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
		// square the shake detection threshold to avoid performing a square root operation each update when calculating magnitude
		shakeDetectionThreshold *= shakeDetectionThreshold;
		// This replaces the squared value computed above, so a shake needs a squared delta of at
		// least 0.1, about 0.32 g of sudden change.
		shakeDetectionThreshold = 0.1f;
		// Starting from the current reading avoids a false shake on the first frame. With factor
		// (1/60)/0.1 ≈ 0.167, the filter closes about a sixth of the gap each Update.
		lowPassValue = Input.acceleration;
		_instance = this;
    }

	void Update()
	{
		// get accelerometer deltas
		acceleration = Input.acceleration;
		// perform a low-pass filter calculation
		lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);

		// get the original accelerometer delta value
		deltaAcceleration = acceleration - lowPassValue;

		// if the shake exceeds the threshold, trigger bang
		if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold)
		{
			Debug.Log("Shake event detected at time " + Time.time);
			SetDownState(jumpAxisName);
		}

		if (Input.touchCount > 0)
		{
			// A touch that moved up at least 4 pixels since the last frame counts as a jump swipe.
			// Only the first two touches are checked.
			if (Input.GetTouch(0).deltaPosition.y >= 4f || (Input.touchCount > 1 && Input.GetTouch(1).deltaPosition.y >= 4f))
			{
				SetDownState(jumpAxisName);
			}
		}
		// Reset every frame so the axis returns to 0 when no direction button is held.
		m_HorizontalVirtualAxis.Update(0f);
		// Holding left and right together cancels out and leaves the axis at 0.
		if (buttonLeft.GetComponent<AndroidButtonArea>().IsPressed() && buttonRight.GetComponent<AndroidButtonArea>().IsPressed())
		{
		}
		else
		{
			if (buttonLeft.GetComponent<AndroidButtonArea>().IsPressed())
			{
				print("buttonLeftPRessed");
				m_HorizontalVirtualAxis.Update(-1f);
			}
			if (buttonRight.GetComponent<AndroidButtonArea>().IsPressed())
			{
				print("buttonRightPRessed");
				m_HorizontalVirtualAxis.Update(1f);
			}
		}
		// When the jump button is not held, Jump is released in the same Update in which a shake
		// or swipe pressed it.
		if (buttonJump.GetComponent<AndroidButtonArea>().IsPressed())
		{
			print("buttonJumpPRessed");
			SetDownState(jumpAxisName);
		}
		else
		{
			SetUpState(jumpAxisName);
		}
	}

    public void SetHelpEnabled(bool pBool)
    {
        if(pBool)
        {
            this.GetComponent<CanvasGroup>().alpha = 0.4f;
        }
        else
        {
            this.GetComponent<CanvasGroup>().alpha = 0f;
        }
    }

    /// <summary>
    /// Any nonzero alpha counts as enabled. SetHelpEnabled uses 0.4 for on and 0 for off.
    /// </summary>
    public bool IsHelpEnabled()
    {
        if (this.GetComponent<CanvasGroup>().alpha == 0f)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

	/// <summary>
	/// OnEnable runs before Start, so the axes exist before the first Update calls
	/// m_HorizontalVirtualAxis.Update.
	/// </summary>
	private void OnEnable()
	{
		CreateVirtualAxes();
	}

	/// <summary>
	/// An axis already registered under the same name is unregistered first. Registration never
	/// meets a duplicate, and re-enabling replaces this component's own axes.
	/// </summary>
	private void CreateVirtualAxes()
	{
		m_HorizontalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(horizontalAxisName);
		if (CrossPlatformInputManager.AxisExists(horizontalAxisName)) CrossPlatformInputManager.UnRegisterVirtualAxis(horizontalAxisName);
		CrossPlatformInputManager.RegisterVirtualAxis(m_HorizontalVirtualAxis);
		
		m_VerticalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(verticalAxisName);
		if (CrossPlatformInputManager.AxisExists(verticalAxisName)) CrossPlatformInputManager.UnRegisterVirtualAxis(verticalAxisName);
		CrossPlatformInputManager.RegisterVirtualAxis(m_VerticalVirtualAxis);
	}

	private void UpdateVirtualAxes(Vector3 value)
	{
	}

	public void SetDownState(string pKeyName)
	{
        CrossPlatformInputManager.SetButtonDown(pKeyName);
    }

    public void SetUpState(string pKeyName)
    {
        CrossPlatformInputManager.SetButtonUp(pKeyName);
    }

    public void SetAxisPositiveState(string pKeyName)
	{
        CrossPlatformInputManager.SetAxisPositive(pKeyName);
    }

    public void SetAxisNeutralState(string pKeyName)
	{
        CrossPlatformInputManager.SetAxisZero(pKeyName);
    }

	public void SetAxisNegativeState(string pKeyName)
	{
        CrossPlatformInputManager.SetAxisNegative(pKeyName);
	}

    #endregion
}
