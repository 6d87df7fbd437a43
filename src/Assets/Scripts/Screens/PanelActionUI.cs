/*
 * Holds the in-level HUD together. It passes time updates and swipe directions to its timer and
 * arrow widgets, marks collected gold keys and reveals the exit-open label. It also pops up a
 * time-bonus label that its own Update hides again. Init must come before UpdateTime, because it
 * hands the controller to the timer that uses it.
 */
using UnityEngine;
using UnityEngine.UI;
using IxradexFramework.Helpers;

public class PanelActionUI : MonoBehaviour
{
    public ActionTimeUI Timer;
    public ActionArrowUI Arrows;

    public ImageButtonUI ExitOpenTxt;
    public ImageButtonUI PrizeTime5Txt;
    public ImageButtonUI PrizeTime15Txt;
    public ImageButtonUI PrizeTime30Txt;

    public Sprite KeyCollectedSprite;
    public Image Key1Img;
    public Image Key2Img;
    public Image Key3Img;

    private LevelContoller _controller;

    /// <summary>
    /// One timer is shared by all bonus popups: a new bonus restarts it, and when it reaches 1.1 s
    /// all three labels are hidden together.
    /// </summary>
    private float _timePrizeShow = 0f;
    private float _totalTimePrizeShow = 1.1f;
    private bool _timePrizeShowed = false;

	// Use this for initialization
	void Start () 
    {
	}

    public void Init(LevelContoller controller)
    {
        _controller = controller;
        Timer.Init(controller);
        ExitOpenTxt.UpdateLanguage();
    }

    public void UpdateTime(float time)
    {
        Timer.UpdateTime(time);
    }

    public void TouchMove(MoveDirection dir)
    {
        Arrows.TouchMove(dir);
    }

    /// <summary>
    /// Key numbers other than 1, 2 or 3 are ignored.
    /// </summary>
    public void ShowGoldKey(int num)
    {
        if (num == 1)
        {
            CollectedKey(Key1Img);
            return;
        }
        if (num == 2)
        {
            CollectedKey(Key2Img);
            return;
        }
        if (num == 3)
        {
            CollectedKey(Key3Img);
            return;
        }
    }

    /// <summary>
    /// Expects an Animator on the key image; the Collect trigger plays after the sprite is swapped.
    /// </summary>
    private void CollectedKey(Image imgRef)
    {
        imgRef.sprite = KeyCollectedSprite;
        imgRef.GetComponent<Animator>().SetTrigger("Collect");
    }

    public void OnAllKeysCollected()
    {
        ExitOpenTxt.gameObject.SetActive(true);
    }

    /// <summary>
    /// The popup timer starts even when addTime matches none of the three labels. A label from an
    /// earlier bonus stays visible until the shared timer hides all of them.
    /// </summary>
    public void OnAddTime(PrizeTimes addTime)
    {
        Timer.OnAddTime();

        _timePrizeShow = 0f;
        _timePrizeShowed = true;
        if (addTime == PrizeTimes.Second5)
        {
            PrizeTime5Txt.gameObject.SetActive(true);
            return;
        }
        if (addTime == PrizeTimes.Second15)
        {
            PrizeTime15Txt.gameObject.SetActive(true);
            return;
        }
        if (addTime == PrizeTimes.Second30)
        {
            PrizeTime30Txt.gameObject.SetActive(true);
            return;
        }
    }

    void Update()
    {
        if (_timePrizeShowed)
        {
            _timePrizeShow += Time.deltaTime;
            if (_timePrizeShow >= _totalTimePrizeShow)
            {
                _timePrizeShowed = false;
                _timePrizeShow = 0f;
                PrizeTime5Txt.gameObject.SetActive(false);
                PrizeTime15Txt.gameObject.SetActive(false);
                PrizeTime30Txt.gameObject.SetActive(false);
            }
        }
    }
}
