/*
 * A two-state button whose Image shows one of four sprites, chosen by on or off and by the game's
 * language. SetValue stores the state and redraws; after a language change, UpdateLanguage must be
 * called again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Кнопка-переключатель на языке игры.
/// </summary>
public class ToggleImageButtonUI : MonoBehaviour
{
    public Sprite SpriteOnRus;
    public Sprite SpriteOffRus;
    public Sprite SpriteOnEng;
    public Sprite SpriteOffEng;

    private bool _isOn = false;

    public void SetValue(bool isOn)
    {
        _isOn = isOn;
        UpdateLanguage();
    }

    public bool IsOn()
    {
        return _isOn;
    }

    public void UpdateLanguage()
    {
        Sprite sprite = _isOn ? SpriteOnRus : SpriteOffRus;
        if (DigoLife.Language == GameLanguages.English) { sprite = _isOn ? SpriteOnEng : SpriteOffEng; }
        GetComponent<Image>().sprite = sprite;
    }
}
