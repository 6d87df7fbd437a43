/*
 * Drives a periodic snapping trap. After an initial delay it fires its animation and sound every
 * TimeToHlop seconds. For a short window after each fire, a hero entering the trigger is reported
 * to the level controller as killed with cause 3. While the controller reports pause, all timers
 * freeze and the animator is disabled.
 */
using UnityEngine;

public class TrapHlopLogic : MonoBehaviour
{
    public Animator Anim;

    private LevelContoller _controller;

    /// <summary>
    /// Counted down in place during start-up, so the inspector value is used up and ends at or
    /// below zero.
    /// </summary>
    public float TimeStartOffset = 1f;      //low to start
    public float TimeToHlop = 3f;           //timeAnim
    /// <summary>
    /// Length of the dangerous window after each fire; the interval timer does not run during it.
    /// With the defaults, the first fire is at 1 + 3 = 4 s, the trap is dangerous until 4.7 s, and
    /// the next fire comes at 7.7 s.
    /// </summary>
    private const float _timeToReset = 0.7f;    //timeStayHloped
    private float _timer = 0;
    private float _resetTimer = 0;
    private bool _hlopped = false;
    private bool _isOnStarting = true;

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
    /// Only entering during the dangerous window kills. A hero already standing inside when the
    /// trap fires is not reported by this handler.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (!_hlopped)
        {
            return;
        }

        HeroMan heroRef = other.gameObject.GetComponent<HeroMan>();
        if (heroRef == null)
        {
            return;
        }
        _controller.OnHeroDie(3);       //ловушка
    }

    // Update is called once per frame
    void Update()
    {
        if (_controller.IsGameOnPause())
        {
            Anim.enabled = false;
            return;
        }
        Anim.enabled = true;

        if (_isOnStarting)
        {
            TimeStartOffset -= Time.deltaTime;
            if (TimeStartOffset <= 0)
            {
                _isOnStarting = false;
            }
            return;
        }

        if (_hlopped)
        {
            _resetTimer += Time.deltaTime;
            if (_resetTimer >= _timeToReset)
            {
                _resetTimer = 0;
                _hlopped = false;
            }
            return;
        }

        _timer += Time.deltaTime;
        if (_timer >= TimeToHlop)
        {
            _timer = 0;
            _hlopped = true;
            Anim.SetTrigger("Fire");
            _controller.SoundTrapHlop();
        }
    }
}
