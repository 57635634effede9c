/*
 * Moves a wandering monster. The master client picks a random destination near an anchor every few
 * seconds and broadcasts it, and every client tweens there over the same interval. The master
 * destroys the monster on the network after 60 s, and LateUpdate turns the sprite towards the
 * destination.
 */
using UnityEngine;
using System.Collections;

public class MonsterControllerScript : MonoBehaviour {

	public bool isMonsterAbleToFly;

	private float initialX;
	private float initialY;
	
	private Vector2 currentDestination;

	/// <summary>
	/// Replaced in Start by a value from 3 to 7 seconds.
	/// </summary>
	private float timeBetweenMove = 5;

	// Use this for initialization
	void Start () {
		currentDestination = new Vector2();
		timeBetweenMove = Random.value * 4 + 3;
		StartCoroutine("IEMoveMonster");
		StartCoroutine("IEDestroy");
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Faces left when the destination lies left of the monster, otherwise right, keeping the
		// scale's size.
		if(currentDestination.x < transform.position.x) {
			transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
		}
		else {
			transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
		}
	}

	IEnumerator IEDestroy() {
		yield return new WaitForSeconds(60);
		if(PhotonNetwork.isMasterClient) {
			PhotonNetwork.Destroy(GetComponent<PhotonView>());
		}
	}

	/// <summary>
	/// Offsets fall in [-5, 5), e.g. Random.value 0.8 gives 3. RoundToInt(r × 4) is 1 for r in
	/// [0.125, 0.375), about one pick in four; then the anchor moves for good to a random
	/// "SpawnFlyingMonster" object and the wait becomes 8 to 12 s. With 3 spawns, r &lt; 0.25 picks
	/// 0, up to 0.75 picks 1, and above that picks 2.
	/// </summary>
	IEnumerator IEMoveMonster() {
		initialX = transform.position.x;
		initialY = transform.position.y;
		float margin = 10;
		while(true) {
			if(PhotonNetwork.isMasterClient) {
				float newX = Random.value * margin - margin / 2;
				float newY = Random.value * margin - margin / 2;
				
				if(Mathf.RoundToInt(Random.value * 4) == 1) {
					//SI VOLANT:
					GameObject[] tSpawns = GameObject.FindGameObjectsWithTag("SpawnFlyingMonster");
					int tIndex = Mathf.RoundToInt(Random.value * (tSpawns.Length - 1));
					Vector3 tPosition = tSpawns[tIndex].transform.position;
					
					initialX = tPosition.x;
					initialY = tPosition.y;
					
					currentDestination = new Vector2((initialX + newX), (initialY + newY));
					timeBetweenMove = 10;
					timeBetweenMove = Random.value * 4 + 8;
					RPCSetDestination(currentDestination, timeBetweenMove);
				}
				
				else {
					currentDestination = new Vector2((initialX + newX), (initialY + newY));
					timeBetweenMove = 5;
					timeBetweenMove = Random.value * 4 + 3;
					RPCSetDestination(currentDestination, timeBetweenMove);
				}
			}
			yield return new WaitForSeconds(timeBetweenMove);
		}
	}

	/// <summary>
	/// Sends the current destination with alreadySent true, so the newcomer tweens there too.
	/// </summary>
	void OnPhotonPlayerConnected(PhotonPlayer pNewPlayer) {
		gameObject.GetComponent<PhotonView>().RPC("RPCSetDestination", pNewPlayer, currentDestination, timeBetweenMove, true);
	}

	/// <summary>
	/// The first call broadcasts currentDestination to all clients, and each client then starts the
	/// tween.
	/// </summary>
	[PunRPC]
	void RPCSetDestination(Vector2 pDestination, float timeBetweenMove, bool alreadySent = false) {
		if(alreadySent == false) {
			gameObject.GetComponent<PhotonView>().RPC("RPCSetDestination", PhotonTargets.All, currentDestination, timeBetweenMove, true);
		}

		else {
			currentDestination = pDestination;
			// The tween lasts the whole wait, so the monster arrives as the next destination is
			// picked.
			LeanTween.move(gameObject, currentDestination, timeBetweenMove);
		}
	}
}
