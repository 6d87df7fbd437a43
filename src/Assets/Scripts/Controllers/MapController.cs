/*
 * Drives the level-selection map screen. Start locates the purchaser, registers purchase callbacks
 * with DigoLife, localizes titles, and sets up friend icons, level points and panels. Update keeps
 * polling until a video ad is ready and then enables the ad button. The back button closes the
 * friend panel, then the lives panel, then the rate panel, and only when none is open returns to
 * the menu. Playing with no lives left opens the lives panel. A fully watched ad or a purchase
 * refreshes the lives display and closes that panel.
 */
using IxradexFramework;
using IxradexFramework.Helpers;
using Stores;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;


/// <summary>
/// Класс для экрана выбора уровня игры.
/// </summary>
public class MapController : MonoBehaviour
{
	#region Descendant Properties
	public ImageButtonUI PlayBtn;
	public ImageButtonUI TutorialBtn;

	public Text FriendTitleBackTxt;
	public Text FriendTitleTxt;

    public Text PurchLog;

    public GameObject Friend1Btn;
	public GameObject Friend2Btn;
	public GameObject Friend3Btn;
	public GameObject Friend4Btn;
	public GameObject Friend5Btn;

	public PanelFriendUI PanelFriend;

    public LevelPointsPanelUI PointsPlace;

    public PanelLivesUI PanelLives;
    public ActionLiveUI PanelActionLives;
	public PanelRateUI PanelRate;
	#endregion

	#region Private Properties
	private AudioSource _audio;
	public AudioClip AudioClickSmall;
    /// <summary>
    /// Start looks this component up on the GameObject tagged "ZePurch".
    /// </summary>
    private ZePurchaser ZePurchaserLogic;

    /// <summary>
    /// Latch that lets GoToCurrentLevel start only one level load; nothing in this class ever
    /// clears it.
    /// </summary>
    private bool _inRestartDo = false;
    #endregion

    // Ads --------------------------------------

    public string zoneId; // video.zoneId

    /// <summary>
    /// Becomes true the first time an ad is reported ready; after that Update stops polling.
    /// </summary>
    private bool _advInited = false;

    /// <summary>
    /// These defaults are replaced in AdvInitView according to the current language.
    /// </summary>
    private string _advReadyText1 = "Show Ad";
    private string _advReadyText2 = "Waiting...";

    #region Private Methods

    // Gameplay **********************************************

    // Startup
    private void Awake()
	{
        DigoLife.Init();
        DigoLife.ScreenInit(BackPressed);
    }

    // Use this for initialization
    private void Start()
    {
		_audio = GetComponent<AudioSource>();

        if (ZePurchaserLogic == null) 
        {
            GameObject purchGo = GameObject.FindGameObjectWithTag("ZePurch");
            ZePurchaserLogic = purchGo.GetComponent<ZePurchaser> ();
        }
        // The callbacks are cleared again in OnDestroy, so DigoLife does not call back into a
        // destroyed screen.
        DigoLife.InitPurchaseCallbacks(
            PastBuy10Lives, 
            PastBuy10LivesFail,
            PastBuy3Lives); 

		string friensTitle = "Друзья";
		if (DigoLife.Language == GameLanguages.English) { friensTitle = "Friends"; }
		FriendTitleBackTxt.text = friensTitle;
		FriendTitleTxt.text = friensTitle;

        PlayBtn.UpdateLanguage();
        // A completed game hides Play, and EnableMapControls keeps it hidden.
        if (DigoLife.UserState.IsGameCompleted()) 
        {
            PlayBtn.gameObject.SetActive(false);
        }

        TutorialBtn.UpdateLanguage();
        // The tutorial button appears only while the tutorial is unfinished and the level is 0 or
        // lower.
        if (!DigoLife.UserState.IsTutorialCompleted && DigoLife.UserState.LevelNumber <= 0) 
        {
            TutorialBtn.gameObject.SetActive(true);
        }

        // Video ads init
        AdvInitView();

		// Оценка
		PanelRate.Init();
       
		// Если у героя есть друг, инициализируем свойства иконок
        Friend1Btn.gameObject.SetActive(DigoLife.UserState.Friend1);
		Friend2Btn.gameObject.SetActive(DigoLife.UserState.Friend2);
		Friend3Btn.gameObject.SetActive(DigoLife.UserState.Friend3);
		Friend4Btn.gameObject.SetActive(DigoLife.UserState.Friend4);
		Friend5Btn.gameObject.SetActive(DigoLife.UserState.Friend5);

        PointsPlace.Init();

        PanelLives.Init();

        InitRatePanel(); 

        OnScreenSizeChange();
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
        // Passing nulls unregisters all three purchase callbacks set in Start.
        DigoLife.InitPurchaseCallbacks(null, null, null);
    }

    // Back pressed
    private void BackPressed()
    {
		// The order of these checks sets priority: friend panel, then lives panel, then rate
		// panel.
		if (PanelFriend.IsShowed)
		{
			HideFriendPanel();
			return;
		}

        if (PanelLives.IsShowed)
        {
            HideLivesPanel();
            return;
        }

		if (PanelRate.IsShowed)
		{
			HideRatePanel();
			return;
		}

        GoToMain ();
    }
    #endregion
    #region Public Methods

    // Play level
    public void PlayLevel()
	{
		// Zero or negative lives opens the lives panel instead of loading the level.
		if (DigoLife.UserState.LivesLeft() <= 0)
		{
			ShowLivesPanel();
		}
		else
		{
			GoToCurrentLevel();
		}
	}

	// GoToMain
	// Go to main screen
	public void GoToMain()
	{
		DigoLife.GoToMenu();
	}

	// Go game launch scene for current game user level
	public void GoToCurrentLevel()
    {
        // Extra taps after the first are ignored while the scene change is in progress.
        if (_inRestartDo) { return; }
        _inRestartDo = true;

        DigoLife.GoToLevel();
    }

    // Play training level
    public void GoToTutorialLevel()
    {
        DigoLife.GoToTutorialLevel();
    }

    // Play sound
    public void SoundClickSmall()
    {
        _audio.PlayOneShot(AudioClickSmall);
    }

	/// <summary>
	/// The buy button is disabled before the purchase starts. The result comes back through
	/// PastBuy10Lives or PastBuy10LivesFail, which were registered in Start.
	/// </summary>
	public void Buy10LivesDo()
	{
		PurchLog.gameObject.SetActive(false);
		PanelLives.DisableBuy10Btn();
		ZePurchaserLogic.BuyConsumableLives10 ();
	}

	private void PastBuy10Lives()
    {
        PanelActionLives.RefreshLives();
        HideLivesPanel();
    }

    private void PastBuy10LivesFail(string errMsg)
    {
        PanelLives.BuyShowLog(errMsg);
    }

    // Реклама ----------------------------------------------------------
    private void AdvInitView()
    {
        // The panel shows the waiting text until Update sees an ad ready and calls AdvShowButton.
        _advReadyText1 = DigoLife.Language == GameLanguages.English ? "Show Ad" : "Реклама";
        _advReadyText2 = DigoLife.Language == GameLanguages.English ? "Waiting.." : "Ожидание..";

        AdvShowLog(_advReadyText2);
    }

    /// <summary>
    /// Called once, from Update, when the ad first becomes ready.
    /// </summary>
    private void AdvShowButton()
    {
        PanelLives.AdvLogReset();
        PanelLives.EnableAdvBtn();
    }

    private void AdvShowLog(string msg)
    {
        PanelLives.AdvShowLog(msg);
    }

	public void ViewAdv()
	{
		PanelLives.DisableAdvBtn();
        AdvShowLog(DigoLife.Language == GameLanguages.English ? "waiting.." : "ожидание..");

		// An empty inspector value is turned into null before it is passed to Advertisement.Show.
		if (string.IsNullOrEmpty(zoneId))
		{
			zoneId = null;
		}

		var options = new ShowOptions { resultCallback = HandleShowResult };
		Advertisement.Show(zoneId, options);
	}

	/// <summary>
	/// Only Finished grants lives: it calls DigoLife.OnBuy3Lives and then PastBuy3Lives. Skipped
	/// and Failed only show a message.
	/// </summary>
	void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
            AdvShowLog("ok");

            DigoLife.OnBuy3Lives();
            PastBuy3Lives();
			break;
		case ShowResult.Skipped:
            AdvShowLog(DigoLife.Language == GameLanguages.English ? "skipped" : "отменено");
			break;
		case ShowResult.Failed:
            AdvShowLog(DigoLife.Language == GameLanguages.English ? "failed" : "ошибка. попробуйте позже.");
			break;
		}
	}

    private void PastBuy3Lives()
    {
        PanelActionLives.RefreshLives();
        HideLivesPanel();
    }
    //--------------------------------------------------------------------------

    // Enable play controls
    private void EnableMapControls()
    {
        // Play is restored only while the game is unfinished, matching the check in Start.
        if (!DigoLife.UserState.IsGameCompleted())
        {
            PlayBtn.gameObject.SetActive(true);
        }
    }

    // Disable play controls
    private void DisableMapControls()
    {
        PlayBtn.gameObject.SetActive(false);
    }

    // Show friend panel
    public void ShowFriend(int friendNum)
	{
        DisableMapControls();
        PanelFriend.InitFriend(friendNum);
		SoundClickSmall ();
		PanelFriend.Show();
	}

    // Hide friend panel
    public void HideFriendPanel()
	{
        EnableMapControls();
        SoundClickSmall();
		PanelFriend.Hide();
	}

    // Show lives panel
    public void ShowLivesPanel()
    {
        DisableMapControls();
        PanelLives.PreShowInit();
        SoundClickSmall();
        PanelLives.Show();
    }

    // Hide lives panel
    public void HideLivesPanel()
	{
        // Closing the lives panel also hides any purchase log message.
        PurchLog.gameObject.SetActive(false);

        EnableMapControls();
        SoundClickSmall();
        PanelLives.Hide();
    }

	// Оценка ----------------------------------------------------

	private void InitRatePanel ()
	{
	}

	// Show rate panel
	public void ShowRatePanel()
	{
        DisableMapControls();
        SoundClickSmall();
        PanelRate.Show();
	}

	// Hide rate panel
	public void HideRatePanel()
	{
        EnableMapControls();
        SoundClickSmall();
        PanelRate.Hide();
    }

	// Hide rate panel and RATE GAME
	public void HideRatePanelAndRated()
	{
        // Save won rate
        DigoLife.SetGameAsRate();
        
        HideRatePanel();

        // Go to market for rate game
        Application.OpenURL("market://details?id=com.ixradex.digo");
	}
	#endregion

	#region Private Methods

	// Update is called once per frame
	private void Update()
	{
		DigoLife.Update();

        // IsReady is polled each frame until it first returns true.
        if (!_advInited)
        {
            _advInited = Advertisement.IsReady(zoneId);
            if (_advInited) { AdvShowButton(); }
        }
	}

	// When ui is rendered
	private void OnGUI()
	{
		DigoLife.OnGUI();
	}
	#endregion
}
