/*
 * Shows the static message in this object's Text at Start and keeps the most recently started
 * instance as a shared accessor.
 */
using UnityEngine;

public class HackAlertScript : MonoBehaviour {

	public static string message;

	static HackAlertScript _instance;
	public static HackAlertScript GetInstance() {
		return _instance;
	}

	void Start () {
		_instance = this;
		SetText(message);
	}
	
	void Update () {
	
	}

	public void SetText(string pText) {
		GetComponent<UnityEngine.UI.Text> ().text = pText;
	}
}
