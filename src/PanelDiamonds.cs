using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Diamonds of the map. The master client puts one on each SpawnDiamond object when it joins a
/// room, keyed by the spawn's index, and sends those still there to newcomers.
/// </summary>
public class PanelDiamonds : PanelBasic {

	#region Attributes
	private static PanelDiamonds _instance;

	// Key of each diamond on the map, with the name of its spawn.
	private Dictionary<string, string> currentDiamonds = new Dictionary<string, string>();
	#endregion

	#region Methods

	public static PanelDiamonds GetInstance() {
		return _instance;
	}

	void Start () {
		_instance = this;
	}

	void OnJoinedRoom() {
		currentDiamonds.Clear();
		StartCoroutine("IESpawnDiamonds");
	}

	/// <summary>
	/// Waits one frame, so MapManager has loaded the map.
	/// </summary>
	IEnumerator IESpawnDiamonds() {
		yield return null;
		if (PhotonNetwork.isMasterClient) {
			GameObject[] tSpawns = GameObject.FindGameObjectsWithTag("SpawnDiamond");
			string[] tSpawnNames = new string[tSpawns.Length];
			string[] tKeys = new string[tSpawns.Length];
			for (int i = 0; i < tSpawns.Length; i++) {
				tSpawnNames[i] = tSpawns[i].name;
				tKeys[i] = i + "";
			}
			RPCSetDiamonds(tSpawnNames, tKeys);
		}
	}

	[PunRPC]
	void RPCSetDiamonds(string[] pSpawnNames, string[] pKeys) {
		for (int i = 0; i < pKeys.Length; i++) {
			GameObject tSpawn = GameObject.Find("/" + pSpawnNames[i]);
			GameObject tDiamond = Instantiate(Resources.Load("Diamond")) as GameObject;
			tDiamond.transform.position = tSpawn.transform.position;
			tDiamond.GetComponent<MapElementDynamicDiamond>().SetSpawn(tSpawn);
			tDiamond.GetComponent<MapElementDynamicDiamond>().SetKey(pKeys[i]);
			currentDiamonds[pKeys[i]] = pSpawnNames[i];
		}
	}

	public void SendAllCurrentDiamondsToPhotonPlayer(PhotonPlayer pPlayer) {
		GetComponent<PhotonView>().RPC("RPCSetDiamonds", pPlayer, new List<string>(currentDiamonds.Values).ToArray(), new List<string>(currentDiamonds.Keys).ToArray());
	}

	/// <summary>
	/// The taker tells the other clients, which remove their copy of the diamond.
	/// </summary>
	[PunRPC]
	public void RPCDeleteCoin(string pPlayerName, string pSpawnName, string pKey, bool pAlreadySent) {
		currentDiamonds.Remove(pKey);
		if (pAlreadySent == false) {
			GetComponent<PhotonView>().RPC("RPCDeleteCoin", PhotonTargets.Others, pPlayerName, pSpawnName, pKey, true);
		}
		else {
			Destroy(GameObject.Find("/Diamond_" + pKey));
		}
	}

	#endregion
}
