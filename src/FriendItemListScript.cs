/*
 * A friend-list row that shows a player's name, a room and a status color. A click reacts to the
 * row's status: a pending request opens an alert or the request panel, and a friend opens the
 * profile. Each setter calls Refresh, and the delete button posts a removal request to the server.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FriendItemListScript : MonoBehaviour {

	public static int STATUS_FRIEND = 1;
	public static int STATUS_UNFRIEND = 2;
	
	/// <summary>
	/// Never assigned, so this is 0; new rows start as STATUS_UNFRIEND and are compared against it.
	/// </summary>
	public static int STATUS_REQUEST;
	
	public static int IS_ONLINE = 1;
	/// <summary>
	/// Never assigned, so this is 0, which is the online state a new row starts with.
	/// </summary>
	public static int IS_OFFLINE;

	public GameObject UISmallButtonDelete;
	public GameObject UITextPlayername;
	public GameObject UITextRoom;
	public GameObject UIImageStatus;

	private string playername = string.Empty;
	private string room = string.Empty;
	private int status = FriendItemListScript.STATUS_UNFRIEND;
	private int isOnline = FriendItemListScript.IS_OFFLINE;

	private int request_id;

	private string fromTo = string.Empty;

	// Use this for initialization
	void Start () {
		GetComponent<UnityEngine.UI.Button>().onClick.AddListener (()=>{
			print("CLICK2!!");
			if (GetStatus() == FriendItemListScript.STATUS_REQUEST) {
				// "FROM" marks a request this player sent, which only shows an alert; any other
				// value opens the panel to answer the request.
				if (GetFromTo() == "FROM") {
					
					PanelAlert.Alert ("Votre invitation d'ami est en attente!");
				}
				else {
					PanelFriendRequest.GetInstance ().ShowMe ();
					PanelFriendRequest.GetInstance ().SetPlayerNameFriend (GetPlayerName ());
					PanelFriendRequest.GetInstance ().SetRequestID (GetRequestID ());
				}
			}
			else if (GetStatus() == FriendItemListScript.STATUS_FRIEND) {
				PanelProfilPlayer.GetInstance ().ShowPlayerProfil (GetPlayerName (),true);
			}
		});


		// Starts the coroutine by name, so this string must match IEDeleteFriend.
		UISmallButtonDelete.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(()=>{
			StartCoroutine("IEDeleteFriend");

		});
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void SetFromTo(string str) {
		fromTo = str;
	}
	public string GetFromTo() {
		return fromTo;
	}

	public string GetPlayerName() {
		return playername;
	}
	public void SetPlayerName(string pPlayername) {
		playername = pPlayername;
		Refresh ();
	}

	public string GetRoom() {
		return room;
	}
	public void SetRoomName(string pRoom) {
		room = pRoom;
		Refresh ();
	}
	public void SetStatus(int pStatus) {
		status = pStatus;
		Refresh ();
	}
	public int GetStatus() {
		return status;
	}

	public void SetRequestID(int pRequestID) {
		request_id = pRequestID;
		Refresh ();
	}
	public int GetRequestID() {
		return request_id;
	}

	public void SetIsOnline(int pIsOnline) {
		isOnline = pIsOnline;
		Refresh ();
	}
	public int GetIsOnline() {
		return isOnline;
	}



	/// <summary>
	/// Only the request and friend statuses set the image color. An unfriend row, or an online
	/// value other than 0 or 1, keeps the previous color, while both texts are updated every time.
	/// </summary>
	public void Refresh() {
		if (status == FriendItemListScript.STATUS_REQUEST) {
			// Request
			UIImageStatus.GetComponent<UnityEngine.UI.Image>().color = Color.grey;
		}
		else if (status == FriendItemListScript.STATUS_FRIEND) {
			if (isOnline == FriendItemListScript.IS_OFFLINE) {
				UIImageStatus.GetComponent<UnityEngine.UI.Image>().color = Color.red;
			}
			else if (isOnline == FriendItemListScript.IS_ONLINE) {
				UIImageStatus.GetComponent<UnityEngine.UI.Image>().color = Color.green;
			}
		}
		UITextPlayername.GetComponent<UnityEngine.UI.Text> ().text = playername;
		UITextRoom.GetComponent<UnityEngine.UI.Text> ().text = "["+room+"]";
	}

	IEnumerator IEDeleteFriend() {
		// The button is disabled as soon as the request starts, so further clicks do nothing.
		UISmallButtonDelete.GetComponent<UnityEngine.UI.Button>().interactable = false;
		WWWSecureForm form = new WWWSecureForm ("Friend.delete_friend");
		form.AddField ("user_id", string.Empty + AccountManager.GetInstance ().user_id);
		form.AddField ("friend_username", GetPlayerName());
		WWW postRequest = new WWW (Config.GetURL_PHP()+"?hash="+form.GetHash ());
		yield return postRequest;
		
		print ("postRequest.text: "+postRequest.text);
		// A null parse result leaves status null, so only an explicit SUCCESS shows the
		// confirmation and other replies show nothing.
		var rootNode = SimpleJSON.JSON.Parse (WWWSecureForm.GetJSONStringFromHashString (postRequest.text));
		string status = rootNode != null ? (string)rootNode ["status"] : null;
		if (status == "SUCCESS") {
			PanelAlert.Alert("Suppression d'ami OK");
		}
		
	}
}
