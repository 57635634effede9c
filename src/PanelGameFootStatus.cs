/*
 * Keeps the red and blue football scores and shows them in two text widgets. AddScore raises one
 * side, then sends both totals to every client through RPCSetScores, which overwrites the counts
 * and texts. Newcomers get the current pair from SendAllScoresToPhotonPlayer; Reset changes only
 * this client.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Football scores of the two teams, shared by RPC.
/// </summary>
public class PanelGameFootStatus : PanelBasic {

	#region Attributes
	private static PanelGameFootStatus _instance;

	public const int RED_TEAM = 0;
	public const int BLUE_TEAM = 1;

	public GameObject UITextScoreRed;
	public GameObject UITextScoreBlue;

	private int scoreRed;
	private int scoreBlue;
	#endregion

	#region Methods

	public static PanelGameFootStatus GetInstance() {
		return _instance;
	}

	void Start () {
		_instance = this;
		HideMe();
	}

	public void AddScore(int pTeam) {
		if (pTeam == RED_TEAM) {
			scoreRed++;
		}
		else {
			scoreBlue++;
		}
		GetComponent<PhotonView>().RPC("RPCSetScores", PhotonTargets.All, scoreRed, scoreBlue);
	}

	public void Reset() {
		RPCSetScores(0, 0);
	}

	public void SendAllScoresToPhotonPlayer(PhotonPlayer pPlayer) {
		GetComponent<PhotonView>().RPC("RPCSetScores", pPlayer, scoreRed, scoreBlue);
	}

	[PunRPC]
	void RPCSetScores(int pScoreRed, int pScoreBlue) {
		scoreRed = pScoreRed;
		scoreBlue = pScoreBlue;
		UITextScoreRed.GetComponent<Text>().text = scoreRed + "";
		UITextScoreBlue.GetComponent<Text>().text = scoreBlue + "";
	}

	#endregion
}
