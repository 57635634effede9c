using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a received friend request: the asker's name, and the request's id.
/// </summary>
public class PanelFriendRequest : PanelBasic {

	#region Attributes
	private static PanelFriendRequest _instance;

	public GameObject UITextPlayername;

	private int requestID;
	#endregion

	#region Methods

	public static PanelFriendRequest GetInstance() {
		return _instance;
	}

	void Start () {
		_instance = this;
		HideMe();
	}

	public void SetPlayerNameFriend(string pPlayername) {
		UITextPlayername.GetComponent<Text>().text = pPlayername;
	}

	public void SetRequestID(int pRequestID) {
		requestID = pRequestID;
	}

	#endregion
}
