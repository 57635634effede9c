/*
 * Holds the signed-in account's data for other scripts through GetInstance, which stays null until
 * Start has run. Start also keeps the object across level loads. The mazo, money, diamond and xp
 * counts are stored as ObscuredInt values and set from plain ints.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Persistent singleton holding the account that PanelLogin filled.
/// </summary>
public class AccountManager : MonoBehaviour {

	#region Attributes

	private static AccountManager _instance;

	public int user_id;
	public int gender;
	public string sign;
	public string skin;
	public string security_key;
	public string settings;
	public string inventory;
	public string skins;
	public string room;
	public int jail_delay_left;
	public int sanction_id;

	public ObscuredInt mazo;
	public ObscuredInt money;
	public ObscuredInt diamonds;
	public ObscuredInt xp;

	#endregion

	#region Methods

	public static AccountManager GetInstance() {
		return _instance;
	}

	void Start () {
		_instance = this;
		DontDestroyOnLoad(this.gameObject);
	}

	public string getPlayerName() {
		return PhotonNetwork.playerName;
	}

	public void SetMazo(int pMazo) {
		mazo = pMazo;
	}

	public void setMoney(int pMoney) {
		money = pMoney;
	}

	public void SetDiamonds(int pDiamonds) {
		diamonds = pDiamonds;
	}

	public void SetXP(int pXP) {
		xp = pXP;
	}

	public void AddDiamonds(int pDiamonds, bool pShowAnimation) {
		// A negative amount lowers the count, the same result as RemoveDiamonds.
		diamonds = diamonds + pDiamonds;
	}

	public void RemoveDiamonds(int pDiamonds) {
		diamonds = diamonds - pDiamonds;
	}

	#endregion
}
