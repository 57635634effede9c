/*
 * Shows a player count for a map on a button, starting as "?". When isAbleToChangeMap is set,
 * clicking asks the map manager to switch to nameMap at entryName.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonCounterPlayers : MonoBehaviour {

    #region Attributes

    public string nameMap;

    private Text text;
    public bool isAbleToChangeMap = false;

    public string entryName = string.Empty;
    #endregion

    #region Methods

    // Use this for initialization
    void Start ()
    {
        // Takes the first Text in this object or its children, so SetCounter needs Start to have
        // run.
        this.text = this.transform.GetComponentInChildren<Text>();
        SetCounter("?");
        if (isAbleToChangeMap)
        {
            GetComponent<Button>().onClick.AddListener( () =>
             {
                MapManager.GetInstance().ChangeMapFromWorldMap(GetMapName(), entryName, true);
            });
        }
    }

	// Update is called once per frame
	void Update () {
	
	}

    public void SetCounter(string tCounter)
    {
        this.text.text = string.Empty + tCounter;
    }

    public string GetMapName()
    {
        return nameMap;
    }
	#endregion
}
