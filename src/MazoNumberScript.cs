/*
 * Shows a number sprite with an elastic pop-in. The "Mazo_Number" sprites are loaded once into
 * static arrays shared by all instances, with names kept in parallel for lookup. A number of -1 or
 * below shows the "mazo" sprite instead; a number with no matching name makes IndexOf return -1,
 * and the index then throws.
 */
using UnityEngine;
using System;

public class MazoNumberScript : MonoBehaviour {
	public static Sprite[] textures;
	public static string[] names;

	void Start () {
	}

	void Update () {
	}

	public void SetNumber(int tNumber) {
		if (textures == null) {
			textures = Resources.LoadAll<Sprite>("Mazo_Number");
			names = new string[textures.Length];
			
			for(int i = 0; i < names.Length; i++) {
				names[i] = textures[i].name;
			}
		}
		
		Sprite tSprite;
		if(tNumber > -1) {
			tSprite = textures[Array.IndexOf(names, "Mazo_Number_" + tNumber)];
		}
		else {
			tSprite = Resources.Load<Sprite>("mazo");
		}

		GetComponent<SpriteRenderer>().sprite = tSprite;
		// Grows from zero to full size while rising to local y 0.8, both over 1.3 s.
		transform.localScale = Vector3.zero;
		LeanTween.scale(gameObject, new Vector3(1, 1, 1), 1.3f).setEase(LeanTweenType.easeOutElastic);
		LeanTween.moveLocalY(gameObject, 0.8f, 1.3f).setEase(LeanTweenType.easeOutElastic);
	}
}
