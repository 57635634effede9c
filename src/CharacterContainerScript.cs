using UnityEngine;

/// <summary>
/// The networked character, named "Character_" plus its owner's name so that scripts find it.
/// </summary>
public class CharacterContainerScript : Photon.MonoBehaviour {

	#region Attributes
	public bool isTalking;
	public string skin;

	private bool isMine;
	#endregion

	#region Methods

	void OnPhotonInstantiate() {
		name = "Character_" + photonView.owner.name;
	}

	public void SetIsMine(bool pIsMine) {
		isMine = pIsMine;
	}

	/// <summary>
	/// The owner sends its current position to the other clients, which place the character there.
	/// </summary>
	[PunRPC]
	public void RPCUpdateImmediatePosition(string pPlayerName, Vector3 pPosition, bool alreadySent = false) {
		if (alreadySent == false) {
			photonView.RPC("RPCUpdateImmediatePosition", PhotonTargets.Others, pPlayerName, transform.position, true);
		}
		else {
			transform.position = pPosition;
		}
	}

	public void SendSkinUpdateNowTo(PhotonPlayer pPlayer) {
		photonView.RPC("RPCSetSkin", pPlayer, AccountManager.GetInstance().skin);
	}

	[PunRPC]
	void RPCSetSkin(string pSkin) {
		skin = pSkin;
	}

	#endregion
}
