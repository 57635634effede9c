/*
 * Holds a quest difficulty's type, diamond price and diamond gain for a button and shows them in
 * two text fields; each setter refreshes the labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonDifficultyQuest : MonoBehaviour {

    #region Attributes

    private int priceDiamond;
    private int gainDiamond;

    /// <summary>
    /// Read only through GetDifficulty and not shown in either label.
    /// </summary>
    private int difficultyType;

    public GameObject UITextDifficulty;
    public GameObject UITextPrice;

    #endregion

    #region Methods

    // Use this for initialization
    void Start () {
	
	}

    public void SetDifficultyType(int pDifficultyType)
    {
        this.difficultyType = pDifficultyType;
        Refresh();
    }

    public void SetPriceGainDiamond(int pPriceDiamond, int pGainDiamond)
    {
        this.priceDiamond = pPriceDiamond;
        this.gainDiamond = pGainDiamond;
        Refresh();
    }

    private void Refresh()
    {
        // The difficulty label shows only the gain: a gain of 5 displays " (Gain 5)".
        UITextDifficulty.GetComponent<Text>().text = " (Gain " + GetGainDiamond() + ")";
        UITextPrice.GetComponent<Text>().text = string.Empty + GetPriceDiamond() + "";
    }

    public int GetPriceDiamond()
    {
        return this.priceDiamond;
    }

    public int GetGainDiamond()
    {
        return this.gainDiamond;
    }

    public int GetDifficulty()
    {
        return this.difficultyType;
    }

    // Update is called once per frame
    void Update ()
    {
	
	}

    #endregion
}
