/*
 * A one-shot trigger that asks the level controller, found by its tag at start, to show tutorial
 * panel number TutorialNum the first time a hero enters it.
 */
using UnityEngine;

public class TutorialPointLogic : MonoBehaviour
{
    public int TutorialNum = 0;
    private LevelContoller _controller;
    private bool _activated = false;

    // Use this for initialization
    void Start()
    {
        if (_controller == null)
        {
            GameObject go = GameObject.FindGameObjectWithTag("LevelController");
            _controller = go.GetComponent<LevelContoller>();
        }
    }

    /// <summary>
    /// Non-hero colliders are ignored and do not use up the point.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (_activated)
        {
            return;
        }
        HeroMan heroRef = other.gameObject.GetComponent<HeroMan>();
        if (heroRef != null)
        {
            _activated = true;
            OnTutorial();
            return;
        }
    }

    private void OnTutorial()
    {
        _controller.ShowTutorialPanel(TutorialNum);
    }
}
