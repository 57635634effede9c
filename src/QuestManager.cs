using UnityEngine;

/// <summary>
/// The quest of the map: the PNJ that gave it, and its end.
/// </summary>
public class QuestManager : MonoBehaviour {

	#region Attributes
	private static QuestManager _instance;

	public PNJContainer currentPNJContainer;
	#endregion

	#region Methods

	public static QuestManager GetInstance() {
		return _instance;
	}

	void Start () {
		_instance = this;
	}

	public void ShowQuestResumeFromPNJ(PNJContainer pPNJContainer, int pQuestTypeID) {
		currentPNJContainer = pPNJContainer;
		PanelQuestInfo.GetInstance().ShowQuest(pQuestTypeID);
	}

	public void OnQuestTimerFinished(object pSender, System.EventArgs pArgs) {
		PanelQuestInfo.GetInstance().EndQuest();
	}

	#endregion
}
