/*
 * PanelLivesUI sets the lives panel's title and buttons in the game's language, toggles the buy
 * and ad buttons, and shows their messages. Show and Hide switch the panel together with its
 * Substrate. IsShowed makes a repeated Show or Hide do nothing, so Substrate gets one call per
 * change.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Класс панели жизней: покупка и реклама.
/// </summary>
public class PanelLivesUI : MonoBehaviour
{
	#region Descendant Properties

	public SubstrateUI Substrate;
	public Text TitleBackText;
	public Text TitleText;
	public ImageButtonUI Buy10Btn;
	public Text BuyLogText;
	public ImageButtonUI AdvBtn;
	public Text AdvLogText;
	#endregion
	#region Public Properties
	public bool IsShowed { get; set; }

	#endregion

	#region Public Methods

	public void Init()
	{
		string title = "Жизни";
		if (DigoLife.Language == GameLanguages.English) { title = "Lives"; }
		TitleBackText.text = title;
		TitleText.text = title;

		Buy10Btn.UpdateLanguage();
		AdvBtn.UpdateLanguage();
	}

	public void PreShowInit()
	{
		// Before each showing, the buy button comes back and the old purchase message is cleared.
		Buy10Btn.gameObject.SetActive(true);
		BuyLogText.text = string.Empty;
	}

	public void DisableBuy10Btn()
	{
		Buy10Btn.gameObject.SetActive(false);
	}

	public void BuyShowLog(string msg)
	{
		BuyLogText.text = msg;
	}

	public void AdvShowLog(string msg)
	{
		AdvLogText.text = msg;
	}

	public void AdvLogReset()
	{
		AdvLogText.text = string.Empty;
	}

	public void EnableAdvBtn()
	{
		AdvBtn.gameObject.SetActive(true);
	}

	public void DisableAdvBtn()
	{
		AdvBtn.gameObject.SetActive(false);
	}

	// Show panel
	public void Show()
	{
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
}
