/*
 * Runs the lose screen. Init localizes the title and buttons, and the description names the cause
 * of defeat. Show brings up the dimming substrate with the buttons hidden. Update then waits one
 * second, turns the buttons on at zero alpha and fades them to fully opaque. Restart and exit
 * clicks go back to the level controller.
 */
using UnityEngine;
using UnityEngine.UI;
using IxradexFramework;

public class PanelLoseUI : MonoBehaviour
{
    private const float _timeToShowButtonsTotal = 1f;
    private const float _timeToShowAlphaTotal = 0.3f;

    public SubstrateUI Substrate;
    public ImageButtonUI RestartBtn;
    public ImageButtonUI ExitBtn;
    /// <summary>
    /// Cached in Start with each button's original colour and a transparent copy of it, both used
    /// by the fade. Start must run before the Update that reveals the buttons.
    /// </summary>
    private Image _restartBtnRenderer;
    private Color _restartBtnColor;
    private Color _restartBtnZeroColor;
    private Image _exitBtnRenderer;
    private Color _exitBtnColor;
    private Color _exitBtnZeroColor;

    public Text TitleBackTxt;
    public Text TitleTxt;
    public Text DescBackTxt;
    public Text DescTxt;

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
        _restartBtnRenderer = RestartBtn.gameObject.GetComponent<Image>();
        _restartBtnColor = _restartBtnRenderer.color;
        _restartBtnZeroColor = new Color(_restartBtnColor.r, _restartBtnColor.g, _restartBtnColor.b, 0f);

        _exitBtnRenderer = ExitBtn.gameObject.GetComponent<Image>();
        _exitBtnColor = _exitBtnRenderer.color;
        _exitBtnZeroColor = new Color(_exitBtnColor.r, _exitBtnColor.g, _exitBtnColor.b, 0f);
    }

    public void Init(LevelContoller controller)
    {
        _controller = controller;

        RestartBtn.UpdateLanguage();
        ExitBtn.UpdateLanguage();

        // Russian is the default text; only English replaces it.
        string title = "Поражение";
        if (DigoLife.Language == GameLanguages.English)
        {
            title = "Lose";
        }

        TitleBackTxt.text = title;
        TitleTxt.text = title;

        // Sets the description to the out-of-time text until SetAsDieEnd picks another cause.
        SetDescription(1);
    }

    /// <summary>
    /// Codes are 1 out of time, 2 caught and 3 trap; any other number leaves a dash. Each code
    /// switches to English text only when that is the current language.
    /// </summary>
    private void SetDescription(int descNum)
    {
        string desc = "-";
        if (descNum == 1)
        {
            desc = "закончилось время";
            if (DigoLife.Language == GameLanguages.English)
            {
                desc = "out of time";
            }
        }
        if (descNum == 2)
        {
            desc = "пойман";
            if (DigoLife.Language == GameLanguages.English)
            {
                desc = "caught";
            }
        }
        if (descNum == 3)
        {
            desc = "в ловушке";
            if (DigoLife.Language == GameLanguages.English)
            {
                desc = "in a trap";
            }
        }


        DescBackTxt.text = desc;
        DescTxt.text = desc;
    }

    public void SetAsTimeEnd()
    {
        SetDescription(1);
    }

    /// <summary>
    /// The trap in TrapHlopLogic reports cause 3, which maps to the trap text here.
    /// </summary>
    public void SetAsDieEnd(int dieNum)
    {
        SetDescription(dieNum);
    }

    public void OnRestart()
    {
        _controller.RestartLevel(false);
    }

    public void OnExit()
    {
        _controller.GoToMap();
    }

    /// <summary>
    /// Repeated calls while shown are ignored. The buttons are switched off so the delayed reveal
    /// in Update can bring them back faded in.
    /// </summary>
    public void Show()
    {
        if (IsShowed)
        {
            return;
        }

        IsShowed = true;
        Substrate.Show();

        RestartBtn.gameObject.SetActive(false);
        ExitBtn.gameObject.SetActive(false);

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
            // Counts up from zero on a first show; the counter is cleared only once it reaches the
            // one-second mark.
            _timeToShowButtons += Time.deltaTime;
            if (_timeToShowButtons >= _timeToShowButtonsTotal)
            {
                _toShow = false;
                _toShowAlpha = true;
                _timeToShowButtons = 0f;

                _restartBtnRenderer.color = _restartBtnZeroColor;
                RestartBtn.gameObject.SetActive(true);

                _exitBtnRenderer.color = _exitBtnZeroColor;
                ExitBtn.gameObject.SetActive(true);
            }
        }

        if (_toShowAlpha)
        {
            // Alpha rises at 2 per second, so the fade from 0 to 1 takes about 0.5 s, and the
            // clamp at 1 ends it.
            _btnAlphaCurrent += Time.deltaTime * 2f;
            if (_btnAlphaCurrent >= 1f)
            {
                _btnAlphaCurrent = 1f;
                _toShowAlpha = false;
            }

            _restartBtnRenderer.color = new Color(_restartBtnColor.r, _restartBtnColor.g, _restartBtnColor.b, _btnAlphaCurrent);
            _exitBtnRenderer.color = new Color(_exitBtnColor.r, _exitBtnColor.g, _exitBtnColor.b, _btnAlphaCurrent);
        }
    }
}
