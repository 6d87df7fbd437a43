/*
 * Shows a panel describing one of five friend characters. InitFriend sets the portrait, name and
 * description, using Russian text by default and English when DigoLife.Language is English. Show
 * and Hide toggle both the panel and its Substrate, guarded by IsShowed. Callers fill the content
 * with InitFriend before calling Show.
 */
using IxradexFramework.Helpers;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Класс панели информации о друге.
/// </summary>
public class PanelFriendUI : MonoBehaviour
{
	#region Descendant Properties

	public SubstrateUI Substrate;
	public Text TitleBackText;
	public Text TitleText;
	public Text DescText;
	public Image PhotoImg;
    public Sprite SpriteFriend1;
    public Sprite SpriteFriend2;
    public Sprite SpriteFriend3;
    public Sprite SpriteFriend4;
    public Sprite SpriteFriend5;
    #endregion
    #region Public Properties
    /// <summary>
    /// Changed by Show and Hide and read by callers such as the map's back handler.
    /// </summary>
    public bool IsShowed { get; set; }

	#endregion

	#region Public Methods


	// Use this for initialization
	private void Start()
	{
	}

	public void InitFriend(int friendNum)
	{
        string friendName = "Друг";
        string desc = string.Empty;

        // The sprite is cleared first, so a friendNum outside 1 to 5 shows no photo, the name
        // "Друг" and an empty description.
        PhotoImg.sprite = null;

		if (friendNum == 1)
		{
            PhotoImg.sprite = SpriteFriend1;
			friendName = "Медвежатка";
			desc = "Очень преданный друг и любитель мёда. Всегда поможет в трудную минуту... если не будет занят едой.";

			// Only English replaces the Russian text; any other language keeps it.
			if (DigoLife.Language == GameLanguages.English)
			{
				friendName = "Poppik";
				desc = "Very loyal friend and lover of honey. Always help in difficult times... if not busy eating.";
			}
		}

		if (friendNum == 2)
		{
            PhotoImg.sprite = SpriteFriend2;
            friendName = "Цыплятка";
			desc = "Считает всех своими лучшими друзьями. С радостью придет и поддержит компанию... если не заблудится.";

			if (DigoLife.Language == GameLanguages.English)
			{
				friendName = "Cockock";
				desc = "He considers all are best friends. He is happy to come and support the company... if he does not get lost.";
			}
		}

		if (friendNum == 3)
		{
            PhotoImg.sprite = SpriteFriend3;
            friendName = "Зайчишка";
			desc = "Очень трусливый, но добрый друг. Любит помогать всем вокруг... если не испугается.";

			if (DigoLife.Language == GameLanguages.English)
			{
				friendName = "Jumpuk";
				desc = "Very funky, but a good friend. He likes to help everyone around... if not scared.";
			}
		}

		if (friendNum == 4)
		{
            PhotoImg.sprite = SpriteFriend4;
            friendName = "Хоботков";
			desc = "Большой и добрый друг. Очень наивный и простой, из-за чего постоянно попадает в передряги.";

			if (DigoLife.Language == GameLanguages.English)
			{
				friendName = "Earlik";
				desc = "Great and good friend. It is very naive and simple, because that constantly gets into trouble.";
			}
		}

		if (friendNum == 5)
		{
            PhotoImg.sprite = SpriteFriend5;
            friendName = "Рыжик";
			desc = "Свободолюбивый кот. Любит внимание друзей. Но свое к ним не показывает.";

			if (DigoLife.Language == GameLanguages.English)
			{
				friendName = "Catik";
				desc = "Freedom-loving cat. It loves the attention of friends. But its does not show them.";
			}
		}
        
		// Both title Text components receive the same name.
		TitleBackText.text = friendName;
		TitleText.text = friendName;
		DescText.text = desc;
	}

	// Show panel
	public void Show()
	{
		// The guard keeps Substrate.Show from running twice when Show is called on an open panel.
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
