/*
 * Rolling boulder created by RollstoneStarterLogic, which calls SetDirection right after spawning
 * it. About one second after it first updates, it plays the roll-start sound, moves along the
 * ground at Speed units per second and spins RotObject. A collision with the hero reports death
 * code 3. Stopped, called when the boulder enters a non-emitting starter's trigger, hides the
 * shadow, then sinks, slows and shrinks the boulder for 2 s before destroying it. It freezes only
 * during pause, so it keeps rolling after the game has ended.
 */
using UnityEngine;

public class RollstoneLogic : MonoBehaviour
{
    public GameObject RotObject;
    public GameObject ShadowObject;
    public ParticleSystem Particles;

    private HeroMoveDirection _dir;
    private float Speed = 11;
    private float _pausePreStart = 1;
    private float _pauseTime;
    private bool _inGoing = false;
    private Vector2 _direction = Vector2.zero;
    /// <summary>
    /// The x component moves world X and the y component moves world Z (see DoMove). Up is -X,
    /// Right +Z, Down +X and Left -Z, matching the yaw set by GetRotation.
    /// </summary>
    private Vector2 _dirU = new Vector2(-1,  0);
    private Vector2 _dirR = new Vector2( 0,  1);
    private Vector2 _dirD = new Vector2( 1,  0);
    private Vector2 _dirL = new Vector2( 0, -1);


    private Quaternion _destRot = Quaternion.identity;
    private Vector3 _targetRot = Vector3.zero;
    private float _rotateSpeed = 612f; // degrees a second (10.2 a frame at 60 fps)

    private LevelContoller _controller;

    private bool _onDestroy = false;

    void Start ()
    {
        if (_controller == null)
        {
            GameObject levelContoller = GameObject.FindGameObjectWithTag("LevelController");
            _controller = levelContoller.GetComponent<LevelContoller>();
        }
    }

    public void OnCollisionEnter(Collision collision)
    {
        HeroMan heroMan = collision.collider.gameObject.GetComponent<HeroMan>();

        if (heroMan == null)
            return;

        _controller.OnHeroDie(3);
    }

    /// <summary>
    /// The guard keeps a second starter contact from restarting the 2 s destroy timer.
    /// </summary>
    public void Stopped()
    {
        if (_onDestroy)
            return;
        _onDestroy = true;

        ShadowObject.SetActive(false);
        Destroy(gameObject, 2f);
    }

    private Quaternion GetRotation()
    {
        Quaternion rotation = Quaternion.AngleAxis(00, new Vector3(0, 1, 0));

        if (_dir == HeroMoveDirection.Up)
            rotation = Quaternion.AngleAxis(-90, new Vector3(0, 1, 0));
        if (_dir == HeroMoveDirection.Right)
            rotation = Quaternion.AngleAxis(00, new Vector3(0, 1, 0));
        if (_dir == HeroMoveDirection.Down)
            rotation = Quaternion.AngleAxis(90, new Vector3(0, 1, 0));
        if (_dir == HeroMoveDirection.Left)
            rotation = Quaternion.AngleAxis(180, new Vector3(0, 1, 0));

        return rotation;
    }

    /// <summary>
    /// If this is never called, or is called with Idle, _direction stays zero and DoMove leaves the
    /// boulder in place while it still spins.
    /// </summary>
    public void SetDirection(HeroMoveDirection dir)
    {
        _dir = dir;

        gameObject.transform.localRotation = GetRotation();
            
        switch(_dir)
        {
            case HeroMoveDirection.Right:
                _direction = _dirR;
                break;
            case HeroMoveDirection.Down:
                _direction = _dirD;
                break;
            case HeroMoveDirection.Left:
                _direction = _dirL;
                break;
            case HeroMoveDirection.Up:
                _direction = _dirU;
                break;
        }
    }

    private void DoMove()
    {
        if (!_inGoing)
            return;

        if (_direction != Vector2.zero)
        {
            Vector3 pos = gameObject.transform.localPosition;

            // Each axis is applied only when its component is non-zero; the vectors used here have
            // exactly one non-zero axis.
            if (_direction.y < 0 || _direction.y > 0)
                pos.z = pos.z + _direction.y * Speed * Time.deltaTime;

            if (_direction.x < 0 || _direction.x > 0)
                pos.x = pos.x + _direction.x * Speed * Time.deltaTime;

            gameObject.transform.localPosition = pos;
        }
    }
    
    private void DoRotate()
    {
        if (!_inGoing)
            return;

        // Transform.Rotate defaults to local space, so the spin is about RotObject's own X axis,
        // which turns with the yaw set in SetDirection.
        RotObject.transform.Rotate(new Vector3(1, 0, 0), _rotateSpeed * Time.deltaTime);

    }

    private bool _lastFrameInPause = false;

	void Update ()
    {
        // While paused, nothing advances, including the pre-start timer and the sink-and-shrink.
        if (_controller.IsGameOnPause())
        {
            _lastFrameInPause = true;
            return;
        }
        if (_lastFrameInPause)
        {
            _lastFrameInPause = false;
            
        }

        if (_onDestroy)
        {
            // Starting from 11, the speed reaches its 0.1 floor after about 0.24 s. The boulder
            // sinks 6 units per second, about 12 units over the 2 s before it is destroyed.
            Speed -= 45 * Time.deltaTime;
            Speed = Speed <= 0.1f ? 0.1f : Speed;

            Vector3 pos1 = gameObject.transform.localPosition;
            pos1.y -= 6 * Time.deltaTime;
            gameObject.transform.localPosition = pos1;

            float scale = gameObject.transform.localScale.x;
            // Shrinks uniformly by 2 per second from the current X scale; from a scale of 1 it
            // reaches 0 after 0.5 s.
            scale -= 2 * Time.deltaTime;

            scale = scale <= 0 ? 0 : scale;            
            gameObject.transform.localScale = new Vector3(scale, scale, scale);
        }

        if (!_inGoing)
        {
            // Counts toward _pausePreStart (1 s) before rolling begins.
            _pauseTime += Time.deltaTime;
            if (_pauseTime >= _pausePreStart)
            {
                _inGoing = true;
                _controller.SoundRollStart();
            }
        }

        DoMove();
        DoRotate();
	}
}
