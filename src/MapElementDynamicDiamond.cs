/*
 * A diamond pickup tied to a spawn point and a key. Take credits one diamond locally at once,
 * tells other players through the diamonds panel, then checks with the server and takes the
 * diamond back unless the server answers SUCCESS.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapElementDynamicDiamond : MonoBehaviour {

	GameObject gameObjectSpawn;
	string key;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void SetSpawn(GameObject tGameObject) {
		gameObjectSpawn = tGameObject;
	}

	public GameObject GetSpawn() {
		return gameObjectSpawn;
	}

	public void SetKey(string pKey) {
		key = pKey;
		this.transform.name = "Diamond_"+pKey;
	}
	public string GetKey() {
		return key;
	}

	public void Take() {
		// The diamond is moved far away instead of destroyed, so the coroutine on this component
		// can still run.
		transform.position = new Vector2 (-999999, -999999);
		AccountManager.GetInstance ().AddDiamonds (1, false);
		// SetSpawn must have been called before this, since the spawn's name is read here.
		PanelDiamonds.GetInstance().RPCDeleteCoin(PhotonNetwork.playerName,GetSpawn().name,key,false);

		StartCoroutine ("IETake");

	}
	IEnumerator IETake() {
		WWWSecureForm form = new WWWSecureForm ("Account.add_diamond");
		form.AddField ("username", PhotonNetwork.playerName);
		form.AddField ("id", string.Empty + AccountManager.GetInstance ().user_id);
		form.AddField ("security_key", string.Empty + AccountManager.GetInstance ().security_key);
		form.AddField ("item_key", string.Empty + key);
		form.AddField ("map_id", string.Empty + AccountManager.GetInstance ().room);
		WWW postRequest = new WWW (Config.GetURL_PHP()+"?hash="+form.GetHash ());
		yield return postRequest;
		
		var rootNode = SimpleJSON.JSON.Parse (WWWSecureForm.GetJSONStringFromHashString (postRequest.text));
		string status = rootNode != null ? (string)rootNode ["status"] : null;
		if (status == "SUCCESS") {
			
		} else {
			AccountManager.GetInstance ().RemoveDiamonds (1);
		}
		// The object is destroyed after the reply, whatever the status.
		Destroy (this.gameObject);
	}
}
