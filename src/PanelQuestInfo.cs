/*
 * Tracks a running quest in a panel. ShowQuest resets the object count and shows the panel,
 * AddOneObject raises the shown count by one, and EndQuest replaces only the heading, so the last
 * count stays on screen.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The current quest: its type, the objects counted, and its end.
/// </summary>
public class PanelQuestInfo : PanelBasic {

	#region Attributes
	private static PanelQuestInfo _instance;

	public GameObject UITextQuest;
	public GameObject UITextObjects;

	private int objectsCount;
	#endregion

	#region Methods

	public static PanelQuestInfo GetInstance() {
		return _instance;
	}

	void Start () {
		_instance = this;
		HideMe();
	}

	public void ShowQuest(int pQuestTypeID) {
		// Resetting here makes each new quest count from zero, even if the previous one never
		// ended.
		objectsCount = 0;
		UITextQuest.GetComponent<Text>().text = "Quête " + pQuestTypeID;
		UITextObjects.GetComponent<Text>().text = "Objets: 0";
		ShowMe();
	}

	public void AddOneObject() {
		objectsCount++;
		UITextObjects.GetComponent<Text>().text = "Objets: " + objectsCount;
	}

	public void EndQuest() {
		UITextQuest.GetComponent<Text>().text = "Quête terminée!";
	}

	#endregion
}
