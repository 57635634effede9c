using UnityEngine;

public class HeaderSmileyScript : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Looks up a sprite by its exact name in the smileys1 set and reloads the whole set on every
	/// call. An unknown name gives index -1, which throws.
	/// </summary>
	public void SetSmiley(string pSmiley) {
		// load texture smiley
		print ("pSmiley: "+pSmiley);

		Sprite[] tSprites = Resources.LoadAll<Sprite>("smileys1");
		string[] tSpritesName = new string[tSprites.Length];
		for (int i=0; i<tSpritesName.Length; i++) {
			tSpritesName[i] = tSprites[i].name;
		}

		Sprite spr = tSprites[System.Array.IndexOf(tSpritesName,pSmiley)];
		
		transform.FindChild("ImageSmiley").GetComponent<SpriteRenderer>().sprite = spr;
	}
}
