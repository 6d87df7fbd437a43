/*
 * Runs the pause screen. Init localizes the title and buttons, and Show and Hide toggle the panel
 * together with the dimming substrate, ignoring repeated calls. Its buttons hand continue, restart
 * and exit back to the level controller.
 */
using UnityEngine;
using UnityEngine.UI;
using IxradexFramework;

public class PanelPauseUI : MonoBehaviour
{
    public SubstrateUI Substrate;
    public ImageButtonUI PlayBtn;
    public ImageButtonUI RestartBtn;
    public ImageButtonUI ExitBtn;

    public Text TitleBackTxt;
    public Text TitleTxt;

    private LevelContoller _controller;
    public bool IsShowed { get; set; }

    // Use this for initialization
    void Start()
    {
    }

    public void Init(LevelContoller controller)
    {
        _controller = controller;

        PlayBtn.UpdateLanguage();
        RestartBtn.UpdateLanguage();
        ExitBtn.UpdateLanguage();

        string title = "ПАУЗА";
        if (DigoLife.Language == GameLanguages.English)
        {
            title = "PAUSE";
        }

        TitleBackTxt.text = title;
        TitleTxt.text = title;
    }

    /// <summary>
    /// Closes through the controller's HidePausePanel rather than this panel's own Hide.
    /// </summary>
    public void OnContinue()
    {
        _controller.HidePausePanel();
    }

    public void OnRestart()
    {
        _controller.RestartLevel(false);
    }

    public void OnExit()
    {
        _controller.GoToMap();
    }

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
}
