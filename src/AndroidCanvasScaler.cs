using UnityEngine;

/// <summary>
/// Canvas component whose Awake, Start and Update have no body.
/// </summary>
public class AndroidCanvasScaler : MonoBehaviour {

    void Awake ()
    {
        
    }

    // Use this for initialization
    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
