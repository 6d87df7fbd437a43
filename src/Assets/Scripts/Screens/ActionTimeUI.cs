/*
 * Displays the level's remaining time rounded to whole seconds and reacts each time the shown
 * number changes. The first time it drops to about 30, it plays an alert with a temporary hurry-up
 * label and sound. From then on, at 10 or below, it plays a tick on every new second. Init must
 * run before the first update, because both reactions call the controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionTimeUI : MonoBehaviour
{
    public Text TimeTxt;
    public Text TimeBackTxt;

    public Animator Anim;

    public ImageButtonUI HurryupTxt;

    private LevelContoller _controller;

    private float _hurryShowTime = 0f;
    private float _hurryShowTotalTime = 1.1f;
    private bool _hurryShowing = false;

    private bool _alertShowed = false;
    /// <summary>
    /// Starts with a value the display will not produce at first, so the first UpdateTime normally
    /// counts as a new second.
    /// </summary>
    private string _lastTimeStr = "999999";

    public void Init(LevelContoller controller)
    {
        _controller = controller;
        HurryupTxt.UpdateLanguage();
    }

    private void AlertSeconds()
    {
        _alertShowed = true;
        _hurryShowing = true;
        _hurryShowTime = 0f;
        Anim.SetTrigger("Alert");
        HurryupTxt.gameObject.SetActive(true);
        _controller.SoundHurryUp();
    }

    private void TickSeconds()
    {
        Anim.SetTrigger("Alert");
        _controller.SoundTimeTick();
    }

    /// <summary>
    /// Called only when the rounded display changes, and given the unrounded time. Counting down,
    /// the display turns from 31 to 30 near 30.5 s, so sec is about 30.49 and the alert fires once.
    /// It rearms only when a later change shows more than 31, such as after added time. Ticks start
    /// when the display reaches 9, because the change to 10 happens above 10.
    /// </summary>
    private void OnNewSecondPass(float sec)
    {
        if (!_alertShowed)
        {
            if (sec <= 30.9f)
            {
                AlertSeconds();
            }
        }

        if (_alertShowed)
        {
            if (sec > 31f)
            {
                _alertShowed = false;
            }
        }

        if (sec <= 10f)
        {
            TickSeconds();
        }
    }

    public void OnAddTime()
    {
        Anim.SetTrigger("Prize");
    }

    public void UpdateTime(float time)
    {
        string timeStr = time.ToString("F0");

        TimeTxt.text = timeStr;
        TimeBackTxt.text = timeStr;

        if (_lastTimeStr != timeStr)
        {
            OnNewSecondPass(time);
        }

        _lastTimeStr = timeStr;

        // The hurry-up label is hidden after 1.1 s of frame time, which only advances while
        // UpdateTime keeps being called.
        if (_hurryShowing)
        {
            _hurryShowTime += Time.deltaTime;
            if (_hurryShowTime >= _hurryShowTotalTime)
            {
                _hurryShowTime = 0f;
                _hurryShowing = false;
                HurryupTxt.gameObject.SetActive(false);
            }
        }
    }
}
