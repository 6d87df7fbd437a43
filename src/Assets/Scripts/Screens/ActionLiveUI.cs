/*
 * Shows the remaining lives from DigoLife.UserState in both text fields at start. RefreshLives can
 * be called again after the count changes, and a missing text field is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionLiveUI : MonoBehaviour
{
    public Text TimeTxt;
    public Text TimeBackTxt;

	// Use this for initialization
	void Start () 
    {
        RefreshLives();
	}

    public void RefreshLives()
    {
        int livesAmount = DigoLife.UserState.LivesLeft();
        string livesStr = livesAmount.ToString();

        if (TimeTxt != null)
        {
            TimeTxt.text = livesStr;
        }

        if (TimeBackTxt != null)
        {
            TimeBackTxt.text = livesStr;
        }
    }
}
