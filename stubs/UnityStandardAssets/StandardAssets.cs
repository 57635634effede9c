// Stand-in for Unity's Standard Assets: the cross-platform input's virtual axes and buttons, and the follow scripts.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static readonly Dictionary<string, VirtualAxis> axes = new Dictionary<string, VirtualAxis>();
		static readonly Dictionary<string, VirtualButton> buttons = new Dictionary<string, VirtualButton>();

		public class VirtualAxis
		{
			public string name { get; }
			public float GetValue { get; private set; }
			public VirtualAxis(string pName) { name = pName; }
			public void Update(float pValue) { GetValue = pValue; }
		}

		/// <summary>Down is reported in the frame the button was pressed.</summary>
		public class VirtualButton
		{
			int lastPressedFrame = -1;
			public bool GetButton { get; private set; }
			/// <summary>
			/// True only in the frame of the press; the Standard Assets button reports down in the
			/// frame after the press.
			/// </summary>
			public bool GetButtonDown { get { return lastPressedFrame == Time.frameCount; } }
			public void Pressed() { if (!GetButton) { GetButton = true; lastPressedFrame = Time.frameCount; } }
			public void Released() { GetButton = false; }
		}

		public static bool AxisExists(string pName) { return axes.ContainsKey(pName); }
		public static void RegisterVirtualAxis(VirtualAxis pAxis) { axes.Add(pAxis.name, pAxis); }
		public static void UnRegisterVirtualAxis(string pName) { axes.Remove(pName); }

		static VirtualAxis Axis(string pName) { if (!axes.ContainsKey(pName)) RegisterVirtualAxis(new VirtualAxis(pName)); return axes[pName]; }
		static VirtualButton Button(string pName) { if (!buttons.ContainsKey(pName)) buttons[pName] = new VirtualButton(); return buttons[pName]; }

		public static void SetAxisPositive(string pName) { Axis(pName).Update(1f); }
		public static void SetAxisNegative(string pName) { Axis(pName).Update(-1f); }
		public static void SetAxisZero(string pName) { Axis(pName).Update(0f); }
		public static void SetButtonDown(string pName) { Button(pName).Pressed(); }
		public static void SetButtonUp(string pName) { Button(pName).Released(); }

		public static float GetAxis(string pName) { return axes.TryGetValue(pName, out VirtualAxis tAxis) ? tAxis.GetValue : 0f; }
		public static bool GetButton(string pName) { return Button(pName).GetButton; }
		public static bool GetButtonDown(string pName) { return Button(pName).GetButtonDown; }
	}
}

namespace UnityStandardAssets.Utility
{
	public class FollowTarget : MonoBehaviour
	{
		public Transform target;
		public Vector3 offset;

		void LateUpdate() { if (target != null) transform.position = target.position + offset; }
	}
}

namespace UnityStandardAssets._2D
{
	/// <summary>Keeps the camera over its target, at its own depth.</summary>
	public class Camera2DFollow : MonoBehaviour
	{
		public Transform target;

		void LateUpdate()
		{
			// This snaps to the target every frame, whereas the Standard Assets script eases
			// toward it with damping and look-ahead.
			if (target != null) transform.position = new Vector3(target.position.x, target.position.y, transform.position.z);
		}
	}

	/// <summary>
	/// This body is empty, unlike the Standard Assets class, which reads input to drive the
	/// character.
	/// </summary>
	public class Platformer2DUserControl : MonoBehaviour { }
}
