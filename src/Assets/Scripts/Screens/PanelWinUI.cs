/*
 * Runs the win screen. Init localizes the title and next button, and Show brings up the substrate
 * with the button hidden. Update reveals the button after one second and fades it in over about
 * half a second. The next button's click goes to the controller's NextToWin.
 */
using UnityEngine;
using UnityEngine.UI;
using IxradexFramework;

public class PanelWinUI : MonoBehaviour
{
    private const float _timeToShowButtonsTotal = 1f;
    private const float _timeToShowAlphaTotal = 0.3f;

    public SubstrateUI Substrate;
    public ImageButtonUI NextBtn;
    /// <summary>
    /// Filled in Start from the button's Image with its original colour and a transparent copy that
    /// starts the fade.
    /// </summary>
    private Image _nextBtnRenderer;
    private Color _nextBtnColor;
    private Color _nextBtnZeroColor;

    public Text TitleBackTxt;
    public Text TitleTxt;

    private LevelContoller _controller;
    public bool IsShowed { get; set; }
    private bool _toShow = false;
    private float _timeToShowButtons = 0f;
    private bool _toShowAlpha = false;
    private float _timeToShowAlpha = 0f;
    private float _btnAlphaCurrent = 0f;

    // Use this for initialization
    void Start()
    {
        _nextBtnRenderer = NextBtn.gameObject.GetComponent<Image>();
        _nextBtnColor = _nextBtnRenderer.color;
        _nextBtnZeroColor = new Color(_nextBtnColor.r, _nextBtnColor.g, _nextBtnColor.b, 0f);
    }

    public void Init(LevelContoller controller)
    {
        _controller = controller;

        NextBtn.UpdateLanguage();

        string title = "Уровень пройден!";
        if (DigoLife.Language == GameLanguages.English)
        {
            title = "Completed!";
        }

        TitleBackTxt.text = title;
        TitleTxt.text = title;
    }

    public void NextToWin()
    {
        _controller.NextToWin();
    }

    /// <summary>
    /// Ignored while already shown; otherwise it resets the fade and arms the one-second wait in
    /// Update.
    /// </summary>
    public void Show()
    {
        if (IsShowed)
        {
            return;
        }

        IsShowed = true;
        Substrate.Show();

        NextBtn.gameObject.SetActive(false);

        _btnAlphaCurrent = 0f;

        gameObject.SetActive(true);
        _toShow = true;
        _toShowAlpha = false;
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

    void Update()
    {
        if (_toShow)
        {
            // At 60 frames per second the wait ends after about 60 frames, and then the button
            // appears at alpha 0.
            _timeToShowButtons += Time.deltaTime;
            if (_timeToShowButtons >= _timeToShowButtonsTotal)
            {
                _toShow = false;
                _toShowAlpha = true;
                _timeToShowButtons = 0f;

                _nextBtnRenderer.color = _nextBtnZeroColor;
                NextBtn.gameObject.SetActive(true);
            }
        }

        if (_toShowAlpha)
        {
            // Alpha climbs at 2 per second and is clamped at 1, which stops the fade; the colour
            // keeps the button's original RGB.
            _btnAlphaCurrent += Time.deltaTime * 2f;
            if (_btnAlphaCurrent >= 1f)
            {
                _btnAlphaCurrent = 1f;
                _toShowAlpha = false;
            }

            _nextBtnRenderer.color = new Color(_nextBtnColor.r, _nextBtnColor.g, _nextBtnColor.b, _btnAlphaCurrent);
        }
    }
}
