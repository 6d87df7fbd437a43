/*
 * Fire hazard: the first trigger contact from a HeroMan object plays the "Fire" animation and
 * reports death code 3 to the level controller, which ignores it after the game has ended.
 * _isCollected makes it trigger only once.
 */
using UnityEngine;

public class StaticFireLogic : MonoBehaviour
{
    public Animator Anim;
    private LevelContoller _controller;

    private bool _isCollected = false;

    void Start()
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

        Anim.SetTrigger("Fire");

        _controller.OnHeroDie(3);
    }
}
