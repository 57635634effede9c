using UnityEngine;

public class PlatformerCharacter2D : MonoBehaviour {

	#region Attributes
	private bool m_FacingRight = true;
	private bool isMine;
	#endregion

	#region Methods

	public bool IsFacingRight() {
		return m_FacingRight;
	}

	public void SetIsMine(bool pIsMine) {
		isMine = pIsMine;
	}

	/// <summary>
	/// Faces left or right, mirroring the x scale when the facing changes.
	/// </summary>
	public void SetFlip(bool pDirectionLeft) {
		if (pDirectionLeft == m_FacingRight) {
			m_FacingRight = !m_FacingRight;
			Vector3 tScale = transform.localScale;
			tScale.x = -tScale.x;
			transform.localScale = tScale;
		}
	}

	#endregion
}
