/*
 * Quest pickups: Take plays a sound, counts one collected object and destroys the pickup.
 */
using UnityEngine;

public class MapElementDynamic : MonoBehaviour {

	public int questID;
	public AudioSource audioSource;

	void Start () {
	
	}
	
	void Update () {
		// In quest 2, falling more than 2 units below the current PNJ ends the quest timer and
		// removes this object.
		if (questID == 2) {
			Vector2 pnjPosition = QuestManager.GetInstance().currentPNJContainer.gameObject.transform.position;
			if (transform.position.y < pnjPosition.y-2) {
				QuestManager.GetInstance().OnQuestTimerFinished(null,null);
				if (this != null && gameObject != null) {
					DestroyImmediate(gameObject);
				}
			}
		}
	}

	public void Take() {
		audioSource.Play();
		PanelQuestInfo.GetInstance().AddOneObject();
		if (this != null && gameObject != null) {
			DestroyImmediate(gameObject);
		}
	}
}
