/*
 * Checks the Android on-screen controls in the InterfaceAndroid level. Most tests feed button,
 * touch or accelerometer input through Run and read the Horizontal axis and Jump button back from
 * CrossPlatformInputManager; one toggles the help overlay directly.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class AndroidTests : GameTest
{
	public AndroidTests()
	{
		Application.LoadLevel("InterfaceAndroid");
		Run("wait 0.1");
	}

	[Fact]
	public void LeftRightAndBoth()
	{
		// Holding both arrows gives 0, and releasing one gives back the other's direction rather
		// than 0.
		Run("down CanvasAndroid/buttonLeft", "wait 0.1");
		Assert.Equal(-1f, CrossPlatformInputManager.GetAxis("Horizontal"));
		Run("down CanvasAndroid/buttonRight", "wait 0.1");
		Assert.Equal(0f, CrossPlatformInputManager.GetAxis("Horizontal"));
		Run("up CanvasAndroid/buttonLeft", "wait 0.1");
		Assert.Equal(1f, CrossPlatformInputManager.GetAxis("Horizontal"));
		Run("up CanvasAndroid/buttonRight", "wait 0.1");
		Assert.Equal(0f, CrossPlatformInputManager.GetAxis("Horizontal"));
		Run("down CanvasAndroid/buttonJump", "wait 0.1");
		Assert.True(CrossPlatformInputManager.GetButton("Jump"));
		Run("up CanvasAndroid/buttonJump", "wait 0.1");
		Assert.False(CrossPlatformInputManager.GetButton("Jump"));
	}

	[Fact]
	public void SwipeUpJumps()
	{
		Run("touch 3");
		Assert.False(CrossPlatformInputManager.GetButtonDown("Jump"));
		// Touch 5 presses and releases the jump within one frame: GetButtonDown still compares the
		// press frame with the current frame, while GetButton is already false.
		Run("touch 5");
		Assert.True(CrossPlatformInputManager.GetButtonDown("Jump"));
		Assert.False(CrossPlatformInputManager.GetButton("Jump"));
	}

	[Fact]
	public void ShakeJumpsAndStillDevicePressesNothing()
	{
		// A steady reading of 0 0 -1 for a second presses nothing; only the change to 0 1 -1
		// jumps.
		Run("accel 0 0 -1", "wait 1");
		Assert.False(CrossPlatformInputManager.GetButtonDown("Jump"));
		Run("accel 0 1 -1");
		Assert.True(CrossPlatformInputManager.GetButtonDown("Jump"));
	}

	[Fact]
	public void HelpOnAndOff()
	{
		AndroidInterfaceControl tControl = AndroidInterfaceControl.GetInstance();
		tControl.SetHelpEnabled(true);
		Assert.Equal(0.4f, tControl.GetComponent<CanvasGroup>().alpha);
		Assert.True(tControl.IsHelpEnabled());
		tControl.SetHelpEnabled(false);
		Assert.False(tControl.IsHelpEnabled());
	}
}
