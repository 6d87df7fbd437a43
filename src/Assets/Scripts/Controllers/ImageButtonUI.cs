using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Кнопка или надпись-картинка на языке игры.
/// </summary>
public class ImageButtonUI : MonoBehaviour
{
    public Sprite SpriteRus;
    public Sprite SpriteEng;

    public void UpdateLanguage()
    {
        Sprite sprite = SpriteRus;
        if (DigoLife.Language == GameLanguages.English) { sprite = SpriteEng; }
        GetComponent<Image>().sprite = sprite;
    }
}
