/*
 * Runs a networked item placed on the map, which settles, shows its sprite and, depending on its
 * type, pushes characters away. RPCSetSprite runs in two phases: the first call broadcasts to all
 * clients with alreadySent true, and each client then stores the item data, loads the sprite,
 * rebuilds the collider and starts the type behaviour. The owner's copy resends the stored data to
 * players who join later, and the owner can click the item to remove it and get it back into the
 * inventory. IEDetectColliderAndStop freezes the body once it stops falling.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MapPlayerObject : MonoBehaviour {

	public GameObject GOSpriteRenderer;
	public GameObject GOText;
	
	private PhotonView photonView;


	//FOR INSTANTIATION TOO LATE WHEN ANOTHER PLAYER (SO I STORE EVERYTHING)
	private string owner;
	private string spritename;
	private string type;
	/// <summary>
	/// Refunded to the inventory when the owner clicks the item away.
	/// </summary>
	private int itemID;

	//COLLIDER STOP
	private float lastPositionY;

	//TYPES
	public const string BOMB_JUMPING = "BOMB_JUMPING";
	public const string DECOR = "DECOR";
	public const string PUNCH_SIDE = "PUNCH_SIDE";

	/// <summary>
	/// Photon calls this on every client that creates the object. Sorting order 50 draws the label
	/// in front of renderers with lower orders.
	/// </summary>
	void OnPhotonInstantiate() {
		photonView = GetComponent<PhotonView>();

		StartCoroutine("IEDetectColliderAndStop");

		GOText.gameObject.GetComponent<MeshRenderer>().sortingOrder = 50;

		if(photonView == null) {
			photonView = GetComponent<PhotonView>();
		}
	}

	void Update() {

	}
	/// <summary>
	/// Always passes false, so the call becomes a broadcast whatever alreadySent holds.
	/// </summary>
	public void SendRPCSetSprite(int pItemID, string pSpriteName, string pOwnerName, string pType, bool alreadySent = false) {
		RPCSetSprite(pItemID, pSpriteName, pOwnerName, pType, false);
	}

	//NOT ALREADY SENT: will let it to others players if already sent it will do the job
	[PunRPC]
	public void RPCSetSprite(int pItemID, string pSpriteName, string pOwnerName, string pType, bool alreadySent = false) {
		// The broadcast also reaches this client, which then applies the data in the branch below.
		if(alreadySent == false) {
			photonView.RPC("RPCSetSprite", PhotonTargets.All, pItemID, pSpriteName, pOwnerName, pType, true);
		}

		else {
			try {
				type = pType;
				itemID = pItemID;
				spritename = pSpriteName;
				
				owner = pOwnerName;
				Sprite tSprite = Resources.Load<Sprite>("Inventory/"+ pSpriteName);
				GOSpriteRenderer.GetComponent<SpriteRenderer>().sprite = tSprite;
				
				GOText.GetComponent<TextMesh>().text = "Objet de " + pOwnerName;
				GOText.SetActive(false);
				
				// Replaces the collider, so the new PolygonCollider2D is built from the sprite
				// just assigned.
				if(GOSpriteRenderer.gameObject.GetComponent<PolygonCollider2D>().enabled) {
					DestroyImmediate(GOSpriteRenderer.gameObject.GetComponent<PolygonCollider2D>());
				}
				GOSpriteRenderer.gameObject.AddComponent<PolygonCollider2D>();
				
				StartCoroutine("IEStartInteractiveMapObjectOnEachClient");
			}
			catch(Exception ex) {
				Debug.LogError(ex);
				Debug.LogError("Exception MapPlayerObject");
			}
		}
	}
	
	/// <summary>
	/// Only the owner's copy resends, and with alreadySent true, so only the newcomer applies it.
	/// </summary>
	void OnPhotonPlayerConnected(PhotonPlayer pNewPlayer) {
		if(GetComponent<PhotonView>().isMine == true) {

			base.gameObject.GetComponent<PhotonView>().RPC("RPCSetSprite", pNewPlayer, itemID, spritename, owner, type, true);
		}
		print("OnPhotonPlayerConnected MAPPLAYEROBJECT:" + pNewPlayer.name);
	}
	
	/// <summary>
	/// Only the owner can remove the item; the network destroy removes it on every client, and one
	/// unit goes back to its itemID.
	/// </summary>
	void OnMouseUp() {
		if(Input.GetMouseButtonUp(0)) {
			if(this.GetComponent<PhotonView>().isMine) {				
				PhotonNetwork.Destroy(this.GetComponent<PhotonView>());
				PanelObjectsInventory.GetInstance().AddQuantity(itemID, 1);
			}
		}
	}
	
	/// <summary>
	/// Fades the object and its child renderers to 0.8 alpha and shows the owner label while the
	/// pointer is over it.
	/// </summary>
	void OnMouseOver() {
		print("OnMouseOver");
		foreach(Renderer rend in base.gameObject.GetComponentsInChildren<Renderer>()) {
			Color color = rend.material.color;
			color.a = 0.8f;
			rend.material.color = color;
		}
		
		GOText.SetActive(true);
	}
	
	void OnMouseExit() {
		print("OnMouseExit");
		foreach(Renderer rend in base.gameObject.GetComponentsInChildren<Renderer>()) {
			Color color = rend.material.color;
			color.a = 1;
			rend.material.color = color;
		}
		
		GOText.SetActive(false);
	}
	
	/// <summary>
	/// Samples y every 0.5 s; when two samples match, e.g. 3.2 then 3.2, the body becomes kinematic
	/// and the loop ends. The first sample is compared with 0.
	/// </summary>
	IEnumerator IEDetectColliderAndStop() {
		while(true) {
			yield return new WaitForSeconds(0.5f);
			if(this.lastPositionY == this.transform.position.y) {
				GetComponent<Rigidbody2D>().isKinematic = true;
				break;
			}
			
			lastPositionY = this.transform.position.y;
		}
	}


	/// <summary>
	/// Runs on every client against that client's own character, so each player reacts to the item
	/// locally.
	/// </summary>
	IEnumerator IEStartInteractiveMapObjectOnEachClient() {
		GameObject gameObjectCharacter = GameObject.Find("/Character_" + PhotonNetwork.playerName);
		Debug.LogWarning(type);
		switch (type) {
			// After 2 s the strength is max(0, 15 − distance) × 150. Example: a character 5 units
			// to the right gives 10 × 150 = 1500; direction (1,0) gets y raised to 0.4 and x
			// scaled to 2.5, so the force is (3750, 600). At 15 units or more the force is zero.
			case BOMB_JUMPING:
				yield return new WaitForSeconds(2.0f);
				
				float tDistance = Vector2.Distance(gameObjectCharacter.transform.position, transform.position);
				
				Vector2 tVect2 = gameObjectCharacter.transform.position - transform.position;
				Debug.LogWarning("tDistance " + tDistance);
				
				float tCoeff = 15 - tDistance;
				if(tCoeff < 0) {
					tCoeff = 0;
				}
				tCoeff *= 150;
				Debug.LogWarning("tCoeff " + tCoeff);
				
				tVect2.Normalize();
				
				Debug.LogWarning("tVect2 " + tVect2);
				
				Sprite tSprite = Resources.Load<Sprite>("Inventory/Pouvoir-08");
				GOSpriteRenderer.GetComponent<SpriteRenderer>().sprite = tSprite;
				if(Math.Abs(tVect2.y) < 0.4f) {
					tVect2.y = 0.4f;
				}
				if(Math.Abs(tVect2.x) < 0.2f) {
					tVect2.x = 0.2f;
				}
				
				
				tVect2.x = tVect2.x * 2.5f;
				gameObjectCharacter.GetComponent<Rigidbody2D>().AddForce(tVect2 * tCoeff);
				
				
				Debug.LogWarning("AddForceAtPosition");
				yield return new WaitForSeconds(0.1f);
				
				if(GetComponent<PhotonView>().isMine) {
					PhotonNetwork.Destroy(GetComponent<PhotonView>());
				}
				break;
			// Non-owner copies get a collision layer and mass 500, so they shove characters.
			// instantiationData[0] must be a bool: true flips the item and slides it 5 units right
			// in 0.2 s, false slides it left.
			case PUNCH_SIDE:
				if(GetComponent<PhotonView>().isMine == false) {
					base.gameObject.layer = LayerMask.NameToLayer("AlwaysColliderCharacter");
					
					base.gameObject.GetComponent<Rigidbody2D>().mass = 500;
				}
				
				object[] tObject = photonView.instantiationData;
				bool isRight = (bool)tObject[0];
				
				float tTime = 0.2f;
				GameObject tCharacterOwner = GameObject.Find("/Character_" + owner);
				if(isRight) {
					Vector3 tVect3 = base.transform.localScale;
					tVect3.x = -tVect3.x;
					base.transform.localScale = tVect3;

					tVect2 = base.transform.localPosition;
					LeanTween.moveLocalX(base.gameObject, tVect2.x + 5, tTime);
				}
				else {
					tVect2 = base.transform.localPosition;
					LeanTween.moveLocalX(base.gameObject, tVect2.x - 5, tTime);
				}
				
				yield return new WaitForSeconds(1);
				
				yield return new WaitForSeconds(0.1f);
				
				if(GetComponent<PhotonView>().isMine) {
					PhotonNetwork.Destroy(GetComponent<PhotonView>());
				}
				break;
		}
	}
	
	/// <summary>
	/// Removes a colliding object named "prop_powerCube" only on this client.
	/// </summary>
	void OnCollisionEnter2D(Collision2D col) {
		print("OnCollisionEnter");
		if(col.gameObject.name == "prop_powerCube") {
			Destroy(col.gameObject);
		}
	}
	
	public void OnCollideWithMyCharacter() {
		print("OnCollideWithMyCharacter");
	}
}
