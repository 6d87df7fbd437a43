using System;
using UnityEngine;
using UnityEngine.UI;
using IxradexFramework;
using Random = UnityEngine.Random;

/// <summary>
/// Level intro card: shows title and subtitle, then destroys itself after _timeToDie seconds and
/// starts the level.
/// </summary>
public class PanelIntroUI : MonoBehaviour
{
    public SubstrateUI Substrate;
    public Text TitleTxt;
    public Text TitleBackTxt;
    public Text DescTxt;
    public Text DescBackTxt;

    private LevelContoller _controller;
    public bool IsShowed { get; set; }

    /// <summary>
    /// Counts down in Update whenever the object is active, whether or not Show was called.
    /// </summary>
    private float _timeToDie = 1.6f;
    private bool _onDestroy = false;

	// Use this for initialization
	void Start () 
    {
	}

    public void Init(LevelContoller controller)
    {
        _controller = controller;
    }

    public void InitLevelData()
    {
        // Fallback title uses a 1-based number, so LevelNumber 0 reads as level 1. It is used for
        // levels outside the cases below and for languages other than Russian and English, where
        // the word is the English one.
        string levelTitle = string.Format("{0} {1}", DigoLife.Language == GameLanguages.Russian ? "Уровень" : "Level", DigoLife.UserState.LevelNumber + 1);
        string levelDesc = "-";

        // Tutorial text replaces level text whatever LevelNumber is.
        if (_controller.Tutorial)
        {
            if (DigoLife.Language == GameLanguages.Russian)
            {
                levelTitle = "Обучение";
                levelDesc = "учимся спасать";
            }
            else
            {
                levelTitle = "Tutorial";
                levelDesc = "learn to save";
            }
            
            SetText(levelTitle, levelDesc);
            return;
        }

        // Cases 0 to 15 cover sixteen levels; any other number keeps the fallback title and a "-"
        // description.
        int level = DigoLife.UserState.LevelNumber;

        if (DigoLife.Language == GameLanguages.Russian)
        {
            switch (level)
            {
                case 0: levelTitle = "Уровень 1"; levelDesc = "всупление"; break;
                case 1: levelTitle = "Уровень 2"; levelDesc = "начало пути"; break;
                case 2: levelTitle = "Уровень 3"; levelDesc = "первый друг"; break;
                case 3: levelTitle = "Уровень 4"; levelDesc = "дежа вю"; break;
                case 4: levelTitle = "Уровень 5"; levelDesc = "в лепёшку"; break;
                case 5: levelTitle = "Уровень 6"; levelDesc = "островки надежды"; break;
                case 6: levelTitle = "Уровень 7"; levelDesc = "гонка"; break;
                case 7: levelTitle = "Уровень 8"; levelDesc = "без призов"; break;
                case 8: levelTitle = "Уровень 9"; levelDesc = "очередное спасение"; break;
                case 9: levelTitle = "Уровень 10"; levelDesc = "медлить нельзя"; break;
                case 10: levelTitle = "Уровень 11"; levelDesc = "лабиринт"; break;
                case 11: levelTitle = "Уровень 12"; levelDesc = "почти все в сборе"; break;
                case 12: levelTitle = "Уровень 13"; levelDesc = "змейка"; break;
                case 13: levelTitle = "Уровень 14"; levelDesc = "четырнадцать"; break;
                case 14: levelTitle = "Уровень 15"; levelDesc = "все будут спасены"; break;
                case 15: levelTitle = "Уровень 16"; levelDesc = "дорога домой"; break;
            }
        }

        if (DigoLife.Language == GameLanguages.English)
        {
            switch (level)
            {
                case 0: levelTitle = "Level 1"; levelDesc = "intro"; break;
                case 1: levelTitle = "Level 2"; levelDesc = "the beginning of the way"; break;
                case 2: levelTitle = "Level 3"; levelDesc = "first friend"; break;
                case 3: levelTitle = "Level 4"; levelDesc = "deja vu"; break;
                case 4: levelTitle = "Level 5"; levelDesc = "in cake"; break;
                case 5: levelTitle = "Level 6"; levelDesc = "islands of hope"; break;
                case 6: levelTitle = "Level 7"; levelDesc = "a race"; break;
                case 7: levelTitle = "Level 8"; levelDesc = "no prizes"; break;
                case 8: levelTitle = "Level 9"; levelDesc = "another rescue"; break;
                case 9: levelTitle = "Level 10"; levelDesc = "a little time"; break;
                case 10: levelTitle = "Level 11"; levelDesc = "the maze"; break;
                case 11: levelTitle = "Level 12"; levelDesc = "almost everybody gathered"; break;
                case 12: levelTitle = "Level 13"; levelDesc = "snake"; break;
                case 13: levelTitle = "Level 14"; levelDesc = "fourteen"; break;
                case 14: levelTitle = "Level 15"; levelDesc = "everybody will be saved"; break;
                case 15: levelTitle = "Level 16"; levelDesc = "way home"; break;
            }
        }
        
        SetText(levelTitle, levelDesc);
    }

    private void SetText(string title, string description)
    {
        TitleTxt.text = title;
        TitleBackTxt.text = title;
        DescTxt.text = description;
        DescBackTxt.text = description;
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

    /// <summary>
    /// Guard keeps LevelGo from running twice if reached again before Destroy takes effect at the
    /// end of the frame.
    /// </summary>
    private void DestroyPanel()
    {
        if (_onDestroy)
        {
            return;
        }

        _onDestroy = true;
        Hide();
        _controller.LevelGo();
        Destroy(gameObject);
    }

    void Update()
    {
        _timeToDie -= Time.deltaTime;
        if (_timeToDie <= 0)
        {
            DestroyPanel();
        }
    }
}
