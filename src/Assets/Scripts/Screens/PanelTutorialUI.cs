/*
 * Runs the tutorial popup. Show picks one of six localized hints by step number and displays it in
 * the title texts, with no dimming substrate. While the popup is showing, further Show calls are
 * dropped, so a second tutorial point reached before Hide does not replace the text. Init only
 * stores the controller and localizes the next button.
 */
using UnityEngine;
using UnityEngine.UI;
using IxradexFramework;

public class PanelTutorialUI : MonoBehaviour
{
    public ImageButtonUI NextBtn;
    public Text TitleBackTxt;
    public Text TitleTxt;

    private LevelContoller _controller;
    /// <summary>
    /// Guards Show and Hide against repeated calls.
    /// </summary>
    public bool IsShowed { get; set; }

    // Use this for initialization
    void Start()
    {
    }

    public void Init(LevelContoller controller)
    {
        _controller = controller;

        NextBtn.UpdateLanguage();
    }

    public void Show(int step)
    {
        if (IsShowed)
        {
            return;
        }

        IsShowed = true;
        SetDescription(step);

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Steps 1 to 6 have Russian text by default and English when that language is set; any other
    /// step shows a dash. The text goes into both title fields, the same front and back pair the
    /// other panels use for their titles.
    /// </summary>
    private void SetDescription(int descNum)
    {
        string desc = "-";
        if (descNum == 1)
        {
            desc = "управляй зефиркой. проведи пальцем по дисплею - указывая направление, куда ему бежать";
            if (DigoLife.Language == GameLanguages.English)
            {
                desc = "manage zephyr. swipe your finger across the display - indicating the direction in which it run";
            }
        }
        if (descNum == 2)
        {
            desc = "можно заранее указать направление бега зефирки";
            if (DigoLife.Language == GameLanguages.English)
            {
                desc = "you can pre-specify the running direction of the zephyr";
            }
        }
        if (descNum == 3)
        {
            desc = "взаимодействуй с предметами. наступи на кнопку, чтобы открыть дверь слева";
            if (DigoLife.Language == GameLanguages.English)
            {
                desc = "interaction with objects. step on the button to open the door to the left";
            }
        }
        if (descNum == 4)
        {
            desc = "ты на верном пути. пройди все испытания и выручи своих новых друзей";
            if (DigoLife.Language == GameLanguages.English)
            {
                desc = "you are on the right way. pass all the tests and you will rescue new friends";
            }
        }
        if (descNum == 5)
        {
            desc = "необходимо собрать все три золотых ключа, чтобы открылся выход";
            if (DigoLife.Language == GameLanguages.English)
            {
                desc = "you must collect all three golden keys that opens exit";
            }
        }
        if (descNum == 6)
        {
            desc = "можно не отрывая пальца последовательно задавать команды - очень полезно на резких поворотах";
            if (DigoLife.Language == GameLanguages.English)
            {
                desc = "without lifting a finger, you set commands in series - very useful on sharp turns";
            }
        }

        TitleBackTxt.text = desc;
        TitleTxt.text = desc;
    }

    public void Hide()
    {
        if (!IsShowed)
        {
            return;
        }

        IsShowed = false;
        gameObject.SetActive(false);
    }
}
