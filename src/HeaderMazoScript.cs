/*
 * Spawns number sprites above a followed target and plays a sound if sound effects are on. A
 * negative value gets one sprite, and any other value gets one sprite per digit.
 */
using UnityEngine;

public class HeaderMazoScript : MonoBehaviour {

	public AudioSource audioMazoUp;
	public AudioSource audioMazoLose;
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	public void SetNumberOver(int tNumber, Transform tTransform) {
		GetComponent<UnityStandardAssets.Utility.FollowTarget>().target = tTransform;
		
		// A negative value goes into a single sprite, and -1 plays the lose sound louder than any
		// other negative value.
		if (tNumber < 0)
		{
			GameObject numberGameobject = Instantiate(Resources.Load("MazoNumber")) as GameObject;
			numberGameobject.transform.SetParent(transform);
			numberGameobject.transform.localPosition = Vector3.zero;
			numberGameobject.GetComponent<MazoNumberScript>().SetNumber(tNumber);
			// The sound-effects setting is the string "1" when enabled, and any other value keeps
			// the sound off.
			if (PanelSettings.GetInstance().GetArraySettings()[PanelSettings.SETTING_SOUND_EFFECTS] == "1") {
				if (tNumber == -1) {
					audioMazoLose.volume = 0.15f;
				} else {
					audioMazoLose.volume = 0.05f;
				}
				audioMazoLose.Play();
			}
		} else {
			string tNumberInLetters = tNumber+string.Empty;
			for (int i=0; i<tNumberInLetters.Length; i++) 
			{
				GameObject numberGameobject = Instantiate(Resources.Load("MazoNumber")) as GameObject;
				numberGameobject.transform.SetParent(transform);
				Vector3 pos = Vector3.zero;
				// Digits are spaced 0.35 apart; for 42 (length 2) the x positions are -0.1 and
				// 0.25.
				pos.x = i*0.35f - (tNumberInLetters.Length-1)*0.1f;
				numberGameobject.transform.localPosition = pos;
				numberGameobject.GetComponent<MazoNumberScript>().SetNumber( int.Parse(tNumberInLetters[i]+string.Empty) );
			}
			if (PanelSettings.GetInstance().GetArraySettings()[PanelSettings.SETTING_SOUND_EFFECTS] == "1") {
				audioMazoUp.Play();
			}
		}
	}
}
