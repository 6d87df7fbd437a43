/*
 * Turns a trigger contact into a jump-pad redirect: when the hero, a grounded enemy or a rolling
 * stone touches it, it plays the button sound through the level controller found in Start, fires
 * the Click animation and points each assigned jumper at its paired direction.
 */
using UnityEngine;

/// <summary>
/// Button jump logic.
/// </summary>
public class ButtonJumpLogic : MonoBehaviour
{

    /// <summary>
    /// Each jumper slot pairs with the direction field after it; an empty slot is skipped.
    /// </summary>
    public JumperLogic Jumper1;
    public HeroMoveDirection Jumper1Dir;
    public JumperLogic Jumper2;
    public HeroMoveDirection Jumper2Dir;
    public JumperLogic Jumper3;
    public HeroMoveDirection Jumper3Dir;

    /// <summary>
    /// Gate for OnTriggerStay: while false, a lingering contact does nothing, and every OnTouchDo
    /// call clears it.
    /// </summary>
    private bool _onUpdateAccess;

    public Animator Anim;

    private LevelContoller _controller;

    #region

    void Start()
    {
        //get level controller
        if (_controller == null)
        {
            GameObject goLvlCntrl = GameObject.FindGameObjectWithTag("LevelController");
            _controller = goLvlCntrl.GetComponent<LevelContoller>();
        }
    }

    // Trigger section
    private void OnTriggerEnter(Collider other)
    {
        OnTouchDo(other);
    }

    private void OnTriggerStay(Collider other)
    {
        if (!_onUpdateAccess)
        {
            return;
        }
        OnTouchDo(other);
    }

    #endregion

    /// <summary>
    /// Tests the hero first, then an enemy with IsGroundTap true, then a rolling stone; the first
    /// match runs DoLogic once and returns, so a collider carrying several of these fires one
    /// click.
    /// </summary>
    private void OnTouchDo(Collider collider)
    {
        _onUpdateAccess = false;


        //Event with HERO
        HeroMan hm = collider.gameObject.GetComponent<HeroMan>();
        if (hm != null)
        {
            DoLogic();
            return;
        }

        //Event with Enemi
        EnemyRunLogic er = collider.gameObject.GetComponent<EnemyRunLogic>();
        if (er != null && er.IsGroundTap)
        {
            DoLogic();
            return;
        }

        //Event with Rollstone
        RollstoneLogic rs = collider.gameObject.GetComponent<RollstoneLogic>();
        if (rs != null)
        {
            DoLogic();
            return;
        }

    }

    private void DoLogic()
    {
        _controller.SoundButtonJumpClick();
        Anim.SetTrigger("Click");
        if (Jumper1 != null)
        {
            Jumper1.ChangeDirection(Jumper1Dir);
        }
        if (Jumper2 != null)
        {
            Jumper2.ChangeDirection(Jumper2Dir);
        }
        if (Jumper3 != null)
        {
            Jumper3.ChangeDirection(Jumper3Dir);
        }
    }
}
