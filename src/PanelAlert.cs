/*
 * A single alert panel that callers reach through static methods. Start registers the instance,
 * hides the panel, makes the confirm button hide it, and shows any message queued by
 * AlertAfterRestart. Alert then writes the description text and shows the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelAlert : PanelBasic {
	private static PanelAlert _instance;
    public static string alertAfterRestart;

	// Use this for initialization
	void Start () {
		_instance = this;
        HideMe();
        Transform lButton = transform.FindChild ("ButtonConfirm");
        lButton.GetComponentInChildren<Text>().text = "OK";
        lButton.GetComponent<Button>().onClick.AddListener(delegate{ HideMe (); });

        // A queued message is shown once, then cleared so a later Start does not repeat it.
        if (alertAfterRestart != null)
        {
            Alert(alertAfterRestart);
            alertAfterRestart = null;
        }

	}
	
	// Update is called once per frame
	void Update () {
	}

	private void SetText(string pString){
		transform.FindChild ("TextDescription").GetComponent<Text> ().text = pString;
	}

	/// <summary>
	/// Start must have run first; until then the static instance is still null.
	/// </summary>
	public static void Alert(string pString){
		GetInstance ().SetText (pString);
		GetInstance ().ShowMe ();
	}

    /// <summary>
    /// The message only stores here and is displayed by the next Start.
    /// </summary>
    public static void AlertAfterRestart(string pString)
    {
        alertAfterRestart = pString;
    }

	public static PanelAlert GetInstance(){
		return _instance;
	}
	
	

}
