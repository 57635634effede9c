/*
 * Makes an NPC clickable: a left click passes the NPC and its questTypeID to QuestManager to show
 * the quest summary. While the pointer is over it, the NPC and its children fade to half alpha.
 */
using UnityEngine;

public class PNJContainer : MonoBehaviour {

	public int questTypeID;

	public Sprite SpriteTree;
	public Sprite SpriteTwo;
	public Sprite SpriteOne;
	public Sprite SpriteGo;
	public Sprite SpriteVictory;
	public Sprite SpriteFail;
	public Sprite UISpriteQuestIcon;
	
	void Start () {
	}

	void Update () {
	}
	
	void OnMouseUp() {
		print("CLICK ON PNJ");
		// Left button only; other buttons do nothing.
		if(Input.GetMouseButtonUp (0)) {
			QuestManager.GetInstance().ShowQuestResumeFromPNJ(this, questTypeID);
		}
	}

	void OnMouseOver() {
		print("OnMouseOver");
		
		// GetComponentsInChildren also returns the object's own renderer, so that renderer gets
		// the alpha set twice.
		if(base.gameObject.GetComponent<Renderer>()) {
			Color color = base.gameObject.GetComponent<Renderer>().material.color;
			color.a = 0.5f;
			base.gameObject.GetComponent<Renderer>().material.color = color;
		}
		
		foreach(Renderer rend in base.gameObject.GetComponentsInChildren<Renderer>()) {
			Color color = rend.material.color;
			color.a = 0.5f;
			rend.material.color = color;
		}
	}
	
	void OnMouseExit() {
		print("OnMouseExit");
		
		if(base.gameObject.GetComponent<Renderer>()) {
			Color color = base.gameObject.GetComponent<Renderer>().material.color;
			color.a = 1;
			base.gameObject.GetComponent<Renderer>().material.color = color;
		}
		foreach(Renderer rend in base.gameObject.GetComponentsInChildren<Renderer>()) {
			Color color = rend.material.color;
			color.a = 1;
			rend.material.color = color;
		}
	}
}
