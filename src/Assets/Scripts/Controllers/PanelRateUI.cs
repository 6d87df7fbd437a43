/*
 * PanelRateUI gives the rate panel its title in the game's language and shows or hides it together
 * with its Substrate. IsShowed makes a repeated Show or Hide do nothing, so Substrate gets one
 * call per change.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Класс панели оценки игры.
/// </summary>
public class PanelRateUI : MonoBehaviour
{
	#region Descendant Properties

	public SubstrateUI Substrate;
	public Text TitleBackText;
	public Text TitleText;
	#endregion
	#region Public Properties
	public bool IsShowed { get; set; }

	#endregion

	#region Public Methods

	public void Init()
	{
		string title = "Оцените игру";
		if (DigoLife.Language == GameLanguages.English) { title = "Rate the game"; }
		TitleBackText.text = title;
		TitleText.text = title;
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
