/*
 * Jump pad that launches the hero in JumpDir: a trigger contact from an object carrying HeroMan
 * fires the "Jump" animation and calls HeroMan.Jump with the pad's local position. ChangeDirection
 * turns the pad to a new heading over 0.8 seconds, and contacts are ignored during the turn. A
 * hero already standing on the pad when the turn ends is launched once through OnTriggerStay,
 * gated by _onUpdateAccess. While the level controller reports pause, the animator is disabled and
 * the turn timer does not advance.
 */
using UnityEngine;

public class JumperLogic : MonoBehaviour
{
    bool IsAvtive = true;

    public HeroMoveDirection JumpDir;

    public Animator Anim;

    /// <summary>
    /// Opens the OnTriggerStay path; only a finished turn sets it, and any contact handled by
    /// OnTouchDo clears it.
    /// </summary>
    private bool _onUpdateAccess = false;
    private LevelContoller _controller;
    private bool _inRotating = false;
    private float _rotateTimeTotal = 0.8f;
    private float _rotateTime;
    private Quaternion _destRot = Quaternion.identity;
    private Vector3 _targetRot = Vector3.zero;
    private float _rotateSpeed = 12f; // a second (0.2 a frame at 60 fps)
    
	void Start ()
    {
		if (_controller == null)
        {
            GameObject levelContoller = GameObject.FindGameObjectWithTag("LevelController");
            _controller = levelContoller.GetComponent<LevelContoller>();
        }

        gameObject.transform.localRotation = GetRotation();
	}

    /// <summary>
    /// Maps the heading to a yaw about world up: Up -90, Right 0, Down 90, Left 180; any other
    /// value, such as Idle, falls back to 0, the same as Right.
    /// </summary>
    private Quaternion GetRotation()
    {
        Quaternion rotation = Quaternion.AngleAxis(00, new Vector3(0, 1, 0));

        if (JumpDir == HeroMoveDirection.Up)
            rotation = Quaternion.AngleAxis(-90, new Vector3(0, 1, 0));
        if (JumpDir == HeroMoveDirection.Right)
            rotation = Quaternion.AngleAxis(00, new Vector3(0, 1, 0));
        if (JumpDir == HeroMoveDirection.Down)
            rotation = Quaternion.AngleAxis(90, new Vector3(0, 1, 0));
        if (JumpDir == HeroMoveDirection.Left)
            rotation = Quaternion.AngleAxis(180, new Vector3(0, 1, 0));

        return rotation;
    }
       

    public void ChangeDirection(HeroMoveDirection dir)
    {
        if (dir == JumpDir)
            return;

        JumpDir = dir;

        _destRot = GetRotation();

        _rotateTime = 0;
        _inRotating = true;
    }

    private void DoRotateDo()
    {
        Quaternion curRot = transform.rotation;

        // The Slerp factor 12 * deltaTime is 0.2 at 60 fps, closing a fifth of the remaining angle
        // each frame, so after about 48 frames (0.8 s) roughly 0.002% is left; at 12 fps or slower
        // the factor reaches 1 and the pad snaps straight to the target.
        Quaternion nextRot = Quaternion.Slerp(curRot, _destRot, _rotateSpeed * Time.deltaTime);

        // Only the Y Euler angle is taken from the interpolated rotation, so X and Z tilt stay as
        // they were.
        transform.eulerAngles = new Vector3(curRot.eulerAngles.x, nextRot.eulerAngles.y, curRot.eulerAngles.z);
    }

    void OnTriggerEnter(Collider other)
    { 
        OnTouchDo(other);
    }

    void OnTriggerStay(Collider other)
    {
        if (!_onUpdateAccess)
            return;

        OnTouchDo(other);
    }

    void OnTouchDo(Collider collider)
    {
        // Cleared before the other checks, so the stay path launches at most once per finished
        // turn, even when the contact turns out not to be the hero.
        _onUpdateAccess = false;

        if (!IsAvtive)
            return;

        if (_inRotating)
            return;

        HeroMan heroMan = collider.gameObject.GetComponent<HeroMan>();
        if (heroMan != null)
        {
            Anim.SetTrigger("Jump");
            heroMan.Jump(JumpDir, gameObject.transform.localPosition);
        }
        else
        {
            return;
        }
    }

    void Update ()
    {
        if (_controller.IsGameOnPause())
        {
            Anim.enabled = false;
            return;
        }
        else
            Anim.enabled = true;

        if (_inRotating == true)
        {
            _rotateTime += Time.deltaTime;
            // When the turn ends, the stay gate opens so a hero who stayed on the pad during the
            // turn is launched on the next OnTriggerStay; DoRotateDo still runs on this frame.
            if (_rotateTime >= _rotateTimeTotal)
            {
                _rotateTime = 0;
                _inRotating = false;
                _onUpdateAccess = true;
            }

            DoRotateDo();
        }
    }
}
