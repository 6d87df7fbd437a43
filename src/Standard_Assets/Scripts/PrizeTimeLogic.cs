/*
 * Time-bonus pickup: the first trigger contact from a HeroMan object passes AddTime to the level
 * controller, which adds seconds to the countdown, then plays the "Float" animation. The object is
 * not destroyed here, so _isCollected keeps later contacts from adding time again.
 */
using UnityEngine;

public class PrizeTimeLogic : MonoBehaviour
{
    public Animator Anim;
    private LevelContoller _controller;
    private bool _isCollected = false;
    public PrizeTimes AddTime = PrizeTimes.Second5;

    void Start ()
    {
        if (_controller == null)
        {
            GameObject levelContoller = GameObject.FindGameObjectWithTag("LevelController");
            _controller = levelContoller.GetComponent<LevelContoller>();
        }
    }

	void OnTriggerEnter(Collider other)
    {
        if (_isCollected)
            return;

        HeroMan heroMan = other.gameObject.GetComponent<HeroMan>();

        if (heroMan == null)
            return;

        _isCollected = true;
        _controller.OnPrizeTimeCollected(AddTime);

        Anim.SetTrigger("Float");
    }
}
