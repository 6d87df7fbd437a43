/*
 * Drives the main menu screen. Awake initializes DigoLife and registers BackPressed as the back
 * handler. Start then fills in language-dependent texts, sets up the options panel and tells
 * DigoLife the screen is loaded. Update and OnGUI forward every frame to DigoLife. The menu
 * buttons are hidden while the options panel is open and shown again when it closes. The language
 * picker swaps the single change-language button for the two flag buttons and back.
 */
using IxradexFramework;
using IxradexFramework.Helpers;
using Stores;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;


/// <summary>
/// Класс для главного экрана игры (главное меню).
/// </summary>
public class MainController : MonoBehaviour
{
	#region Descendant Properties
	public ImageButtonUI PlayBtn;
	public GameObject OptionBtn;
	public PanelOptionsUI PanelOptions;

	public GameObject ChangeLngBtn;
	public GameObject LngRusBtn;
	public GameObject LngEngBtn;
	public Text LngNameText;
	public Text LngNameBackText;
    #endregion

    #region Private Properties
    private AudioSource _audio;
	public AudioClip AudioClickSmall;
    #endregion

    #region Private Methods

    // Gameplay **********************************************

    // Startup
    private void Awake()
    {
        // Init has to run before ScreenInit. Because Awake runs before Start, DigoLife.Language is
        // already set when Start builds the texts.
        DigoLife.Init();
        DigoLife.ScreenInit(BackPressed);
    }

    // Use this for initialization
    private void Start ()
    {
        _audio = GetComponent <AudioSource>();

        OnUpdateLanguage();
        PanelOptions.Init();
        
        OnScreenSizeChange();
        // This call comes last, after every UI element has been set up.
        DigoLife.OnScreenLoaded();
    }

    // When UI resize
    private void OnScreenSizeChange()
    {
        DisplayHelper.UpdateScreenSacle();
    }

    // Frees resources
    private void OnDestroy()
    {
    }
    
    // Back pressed
    private void BackPressed()
    {
        // Back closes an open options panel first; only when no panel is open does it quit the
        // application.
        if (PanelOptions.IsShowed)
        {
            HideOptions();
            return;
        }

        Application.Quit();
    }
    #endregion
    #region Public Methods

    // Go to game map scene
    public void GoToMap()
	{
        DigoLife.GoToMap(false);
	}

    // Play sound
    public void SoundClickSmall()
    {
        _audio.PlayOneShot(AudioClickSmall);
    }

    // Options ---------------------------------------

    // Show Options panel
    public void ShowOptions()
	{
		// The guard stops a repeated click from replaying the sound or hiding the buttons again.
		if (PanelOptions.IsShowed) { return; }

		SoundClickSmall();

		PlayBtn.gameObject.SetActive(false);
		OptionBtn.gameObject.SetActive(false);
        LngRusBtn.gameObject.SetActive(false);
        LngEngBtn.gameObject.SetActive(false);
        ChangeLngBtn.gameObject.SetActive(false);
        LngNameText.gameObject.SetActive(false);
        LngNameBackText.gameObject.SetActive(false);

        PanelOptions.Show();
	}

	// Hides options panel
	public void HideOptions()
	{
		if (!PanelOptions.IsShowed) { return; }

		SoundClickSmall();

		PlayBtn.gameObject.SetActive(true);
		OptionBtn.gameObject.SetActive(true);
        // The flag buttons are turned off on both show and hide, so a language picker left open
        // before Options was opened stays closed afterwards.
        LngRusBtn.gameObject.SetActive(false);
        LngEngBtn.gameObject.SetActive(false);
        ChangeLngBtn.gameObject.SetActive(true);
        LngNameText.gameObject.SetActive(true);
        LngNameBackText.gameObject.SetActive(true);

        PanelOptions.Hide();
	}

	public void ShowLanguageFlags()
	{
		SoundClickSmall();

        LngRusBtn.gameObject.SetActive(true);
        LngEngBtn.gameObject.SetActive(true);
        ChangeLngBtn.gameObject.SetActive(false);
	}

	// 1 - rus, 2 - eng
    public void SetLanguage(int languageIndex)
    {
        SoundClickSmall();

		// Only index 2 selects English; any other value, such as 0 or 3, falls back to Russian.
		GameLanguages lng = GameLanguages.Russian;
		if (languageIndex == 2) { lng = GameLanguages.English; }

        DigoLife.SetLanguage(lng);

        OnUpdateLanguage();
        LngRusBtn.gameObject.SetActive(false);
        LngEngBtn.gameObject.SetActive(false);
        ChangeLngBtn.gameObject.SetActive(true);
    }

	public void OnUpdateLanguage ()
	{
		PlayBtn.UpdateLanguage();
		PanelOptions.OnUpdateLanguage();
        // Each language name is written in its own language. Any language other than English shows
        // the Russian name.
        string lngName = "русский";
        if (DigoLife.Language == GameLanguages.English)
        { lngName = "english"; }
        LngNameText.text = lngName;
        LngNameBackText.text = lngName;
	}

	// Update is called once per frame
	private void Update()
    {
		DigoLife.Update();
    }

    // When ui is rendered
    private void OnGUI()
    {
		DigoLife.OnGUI();
    }
    #endregion
}
