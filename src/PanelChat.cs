using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The chat: lines sent to every player of the room.
/// </summary>
public class PanelChat : PanelBasic {

	#region Attributes
	private static PanelChat _instance;

	public GameObject UIInputFieldChat;
	public GameObject UITextChat;
	#endregion

	#region Methods

	public static PanelChat GetInstance() {
		return _instance;
	}

	void Start () {
		_instance = this;
	}

	/// <summary>
	/// True while the player is typing in the chat's field.
	/// </summary>
	public static bool Talking() {
		return _instance != null && EventSystem.current.currentSelectedGameObject == _instance.UIInputFieldChat;
	}

	public void SendMacroText(string pText) {
		GetComponent<PhotonView>().RPC("RPCAddLine", PhotonTargets.All, PhotonNetwork.playerName, pText);
	}

	[PunRPC]
	void RPCAddLine(string pPlayerName, string pText) {
		print("[chat] " + pPlayerName + ": " + pText);
		UITextChat.GetComponent<Text>().text += pPlayerName + ": " + pText + "\n";
	}

	#endregion
}
