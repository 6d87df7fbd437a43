/*
 * Runs the game options panel: a sound toggle and a game reset protected by three confirmation
 * checkboxes. Toggling any checkbox recomputes the reset button, which turns on only when all
 * three are checked. ResetGame does nothing unless that button is on. Show and Hide toggle the
 * panel and its Substrate, guarded by IsShowed.
 */
using IxradexFramework.Helpers;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Класс панели настроек игры.
/// </summary>
public class PanelOptionsUI : MonoBehaviour
{
    #region Descendant Properties

    public SubstrateUI Substrate;
    public Text TitleBackText;
    public Text TitleText;

    public ToggleImageButtonUI SoundBtn;

    public ToggleImageButtonUI ResetBtn;
    public ToggleImageButtonUI Check1Btn;
    public ToggleImageButtonUI Check2Btn;
    public ToggleImageButtonUI Check3Btn;
    public Text DescResetText;

    #endregion
    #region Public Properties
    public bool IsShowed { get; set; }

    #endregion

    #region Public Methods


    // Use this for initialization
    private void Start()
    {
    }

    /// <summary>
    /// The sound button takes its state from DigoLife. The checkboxes and the reset button are
    /// cleared on every Init, so no earlier confirmation carries over.
    /// </summary>
    public void Init()
    {
        SoundBtn.SetValue(DigoLife.SoundEnabled);

        Check1Btn.SetValue(false);
        Check2Btn.SetValue(false);
        Check3Btn.SetValue(false);
        ResetBtn.SetValue(false);
    }

    public void OnUpdateLanguage()
    {
        string titleInfo = "Настройки";
        if (DigoLife.Language == GameLanguages.English) { titleInfo = "Options"; }
        TitleBackText.text = titleInfo;
        TitleText.text = titleInfo;

        SoundBtn.UpdateLanguage();
        ResetBtn.UpdateLanguage();
        Check1Btn.UpdateLanguage();
        Check2Btn.UpdateLanguage();
        Check3Btn.UpdateLanguage();

        string descReset = "сбросить весь игровой прогресс и начать игру заново";
        if (DigoLife.Language == GameLanguages.English) { descReset = "reset the game progress and restart"; }
        DescResetText.text = descReset;
    }

	public void ToggleSound()
	{
        // DigoLife holds the sound setting; the button only mirrors the new value.
        bool newVal = !DigoLife.SoundEnabled;

        DigoLife.SetSound(newVal);
        SoundBtn.SetValue(newVal);
    }

    /// <summary>
    /// Despite its name, this flips the checkbox. Every flip is followed by DoResetEnable.
    /// </summary>
    public void SetCheck1On()
    {
        if (Check1Btn.IsOn())
        {
            Check1Btn.SetValue(false);
        }
        else
        {
            Check1Btn.SetValue(true);
        }

        DoResetEnable();
    }

    public void SetCheck2On()
    {
        if (Check2Btn.IsOn())
        {
            Check2Btn.SetValue(false);
        }
        else
        {
            Check2Btn.SetValue(true);
        }

        DoResetEnable();
    }

    public void SetCheck3On()
    {
        if (Check3Btn.IsOn())
        {
            Check3Btn.SetValue(false);
        }
        else
        {
            Check3Btn.SetValue(true);
        }

        DoResetEnable();
    }

    /// <summary>
    /// The checks must all be on at once: on, on, off leaves Reset off, and unchecking any box
    /// turns it off again.
    /// </summary>
    private void DoResetEnable()
    {
        if (Check1Btn.IsOn() && Check2Btn.IsOn() && Check3Btn.IsOn())
        {
            ResetBtn.SetValue(true);
        }
        else
        {
            ResetBtn.SetValue(false);
        }
    }

    public void ResetGame()
    {
        if (!ResetBtn.IsOn()) { return; }
        // The button is hidden after the first use, so a second press cannot trigger another
        // reset. Init only sets its value and does not show it again.
        ResetBtn.gameObject.SetActive(false);

        DigoLife.ResetGame();
    }

	// Show panel
	public void Show()
	{
		// The same guard as Hide: a repeated call leaves the panel and Substrate untouched.
		if (IsShowed)
		{
			return;
		}
		IsShowed = true;

		Substrate.Show();
		gameObject.SetActive(true);
	}

	// Hide panel
	public void Hide()
	{
		if (!IsShowed)
		{
			return;
		}
		IsShowed = false;

		Substrate.Hide();
		gameObject.SetActive(false);
	}

    #endregion

    #region Private Methods

    // Update is called once per frame
    private void Update()
    {
    }
    #endregion
}
