/*
 * Player character moving along a grid in four directions at constant speed. Input arrives through
 * NextMove in reversal-only mode, which stores the wanted direction but acts on it at once only
 * when starting from standstill or reversing straight back. CheckpointRun later applies the stored
 * direction at a junction and snaps the hero there. Jump forces the chosen direction open, runs
 * that way and holds a 0.3-second flight during which checkpoints are ignored. FixedUpdate moves
 * the hero and times the jump while the game is neither paused nor ended.
 */
using UnityEngine;

public class HeroMan : MonoBehaviour, IEntityRunning
{
	public Animator Anim;
	/// <summary>
	/// The requested direction; it can differ from _lastMoveDir, the direction actually being run,
	/// until a checkpoint applies it.
	/// </summary>
	public HeroMoveDirection MoveDirection;

	// ------ MOVEMENT ------
	private Vector2 _direction = Vector2.zero;
	private float Speed = 10;
	private const float HeroVertPos = -1.5f;
	/// <summary>
	/// These default to false, so no run starts until SetMightMoveDir or Jump opens a direction.
	/// </summary>
	private bool _canMoveUp;
	private bool _canMoveRight;
	private bool _canMoveDown;
	private bool _canMoveLeft;

	/// <summary>
	/// x moves along world x and y along world z: up = -x, right = +z, down = +x, left = -z.
	/// </summary>
	private Vector2 _dirU = new Vector2(-1f, 0f);
	private Vector2 _dirR = new Vector2(0f, 1f);
	private Vector2 _dirD = new Vector2(1f, 0f);
	private Vector2 _dirL = new Vector2(0f, -1f);

	/// <summary>
	/// True for the fixed flight time after Jump; CheckpointRun and further jumps are ignored
	/// meanwhile.
	/// </summary>
	private bool _inJump;
	private float _jumpTime;
    private HeroMoveDirection _lastMoveDir;
    /// <summary>
    /// False from Jump until a RunTo method or StopRun runs; this lets the RunTo guard pass even
    /// for the same direction, so the running animation and sound restart after landing.
    /// </summary>
    private bool _postJumpLanded = true;
	private float _jumpTotalTime = 0.3f;
    /// <summary>
    /// Cleared on each checkpoint run and set again by HeroCanMoveBack; reversal-only input may
    /// reverse the hero only while it is set.
    /// </summary>
    private bool _canMoveBack = true;
    private LevelContoller _controller;

	// Use this for initialization
	void Start()
	{
	}

	/// <summary>
	/// Must be called before the first physics step, since DoUpdate and the run methods call the
	/// controller.
	/// </summary>
	public void Init(LevelContoller controller)
	{
		this._controller = controller;
	}

	/// <summary>
	/// Stays true after the flight timer ends, until the hero actually lands on a run or a stop.
	/// </summary>
	public bool InJump()
    {
        return this._inJump || this._postJumpLanded == false;
    }

    public void Jump(HeroMoveDirection dir, Vector3 pos)
    {
        if (this._inJump)
            return;
        if (dir == HeroMoveDirection.Idle)
            return;

		// Opens the jump direction while keeping the other permissions, so a blocked direction
		// cannot refuse the jump.
		this.SetMightMoveDir(
            dir == HeroMoveDirection.Up || this._canMoveUp,
            dir == HeroMoveDirection.Right || this._canMoveRight,
            dir == HeroMoveDirection.Down || this._canMoveDown,
            dir == HeroMoveDirection.Left || this._canMoveLeft);

		this.MoveDirection = dir;

		// Runs before the jump flags and animation are set, because the RunTo methods clear the
		// Jump bool; calling JumpAnimation afterwards leaves it on. If the hero has landed and
		// already runs this way, this call only snaps the position.
		this.DoRunByDirection(pos);
        this._controller.SetActionArrowIdle();

        this._inJump = true;
		this._postJumpLanded = false;
		this._jumpTime = 0;

        this._controller.SoundHeroJump();
        this.JumpAnimation();
	}

	public void SetMightMoveDir(bool up, bool right, bool down, bool left)
	{
		this._canMoveUp = up;
		this._canMoveRight = right;
		this._canMoveDown = down;
		this._canMoveLeft = left;
	}

    public void HeroCanMoveBack()
    {
        this._canMoveBack = true;
	}

	/// ==========================================================
	// ---------- RUN LOGIC ---------
    public void CheckpointRun(Vector3 pos)
    {
        if (this._inJump)
            return;
        this._canMoveBack = false;
        // Uses the non-reversal mode, so the direction stored by earlier input is applied here and
        // the hero is snapped to pos.
        this.DoRunByDirection(pos);
    }

	public void SetPosition(Vector2 pos)
	{
		this.gameObject.transform.localPosition = new Vector3(pos.x, HeroVertPos, pos.y);
	}

	public void FixPosition()
    {
        this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, HeroVertPos, this.gameObject.transform.localPosition.z);
	}

	public void DoTest()
	{
	}

	// ---------- ANIMATIONS ---------
	public void WinAnimation(int completedLevelNum)
	{
		this.Anim.SetBool("Running", false);
		this.Anim.SetBool("Stopping", false);
		this.Anim.SetBool("Winning", true);
	}

	public void LoseTimeAnimation()
	{
		this.Anim.SetBool("Running", false);
		this.Anim.SetBool("Stopping", false);
		this.Anim.SetBool("LoseTime", true);
	}

	public void LoseBadAnimation(int loseNum)
	{
		this.Anim.SetBool("Running", false);
		this.Anim.SetBool("Stopping", false);

		// Code 2 plays the LoseTime state and code 3 plays LoseBad; other codes only clear running
		// and stopping.
		if (loseNum == 2)
			this.Anim.SetBool("LoseTime", true);
		else if (loseNum == 3)
			this.Anim.SetBool("LoseBad", true);
    }



    private void JumpAnimation()
	{
		this.Anim.SetBool("Running", false);
		this.Anim.SetBool("Stopping", false);
		this.Anim.SetBool("Jump", true);
	}

	private void CorrectPosition(Vector3 pos)
	{
        this.gameObject.transform.localPosition = new Vector3(pos.x, this.gameObject.transform.localPosition.y, pos.z);
	}

	private void StopRun()
	{
        this._direction = Vector2.zero;
		this._lastMoveDir = HeroMoveDirection.Idle;
        this._postJumpLanded = true;
        this.Anim.SetBool("Jump", false);
		this.Anim.SetBool("Running", false);
		this.Anim.SetBool("Stopping", true);
        this._controller.SoundHeroMoveStop();
	}

	private void RunToUp()
	{
        // Skips a repeat of the current direction, except right after a jump, when the running
        // animation must be restored.
        if (this._lastMoveDir == this.MoveDirection && this._postJumpLanded == true)
            return;

        this._postJumpLanded = true;
		this._direction = this._dirU;
		this._lastMoveDir = this.MoveDirection;
        this.Anim.SetBool("Jump", false);
        this.Anim.SetBool("Stopping", false);
		this.Anim.SetBool("Running", true);
		this.gameObject.transform.localRotation = Quaternion.AngleAxis(-90, new Vector3(0, 1, 0));

        this._controller.SoundHeroMovePlay();
	}

	private void RunToRight()
	{
        if (this._lastMoveDir == this.MoveDirection && this._postJumpLanded == true)
            return;

        this._postJumpLanded = true;
		this._direction = this._dirR;
		this._lastMoveDir = this.MoveDirection;
        this.Anim.SetBool("Jump", false);
        this.Anim.SetBool("Stopping", false);
		this.Anim.SetBool("Running", true);
		this.gameObject.transform.localRotation = Quaternion.AngleAxis(0, new Vector3(0, 1, 0));

        this._controller.SoundHeroMovePlay();
	}

	private void RunToDown()
	{
        if (this._lastMoveDir == this.MoveDirection && this._postJumpLanded == true)
            return;

        this._postJumpLanded = true;
		this._direction = this._dirD;
		this._lastMoveDir = this.MoveDirection;
        this.Anim.SetBool("Jump", false);
        this.Anim.SetBool("Stopping", false);
		this.Anim.SetBool("Running", true);
		this.gameObject.transform.localRotation = Quaternion.AngleAxis(90, new Vector3(0, 1, 0));

        this._controller.SoundHeroMovePlay();
	}

	private void RunToLeft()
	{
        if (this._lastMoveDir == this.MoveDirection && this._postJumpLanded == true)
            return;

        this._postJumpLanded = true;
		this._direction = this._dirL;
		this._lastMoveDir = this.MoveDirection;
        this.Anim.SetBool("Jump", false);
        this.Anim.SetBool("Stopping", false);
		this.Anim.SetBool("Running", true);
		this.gameObject.transform.localRotation = Quaternion.AngleAxis(180, new Vector3(0, 1, 0));

        this._controller.SoundHeroMovePlay();
	}

	void DoRunByDirection(Vector3 stopPos, bool onlyInvers = false)
	{
		// no mode
		if (this.MoveDirection == HeroMoveDirection.Idle)
		{
			this.StopRun();
			return;
		}

		// simple mode - no jump at all
		if (onlyInvers == false)
		{
			// simple move
			if (this.MoveDirection == HeroMoveDirection.Right && this._canMoveRight == true)
			{
				this.RunToRight();
				this.CorrectPosition(stopPos);
			}
			else if (this.MoveDirection == HeroMoveDirection.Left && this._canMoveLeft == true)
			{
				this.RunToLeft();
				this.CorrectPosition(stopPos);
			}
			else if (this.MoveDirection == HeroMoveDirection.Up && this._canMoveUp == true)
			{
				this.RunToUp();
				this.CorrectPosition(stopPos);
			}
			else if (this.MoveDirection == HeroMoveDirection.Down && this._canMoveDown == true)
			{
				this.RunToDown();
				this.CorrectPosition(stopPos);
			}
			else // cannt move
			{
                if (this._postJumpLanded == false)
                {
                    // A stored reversal that the junction blocks stops the hero, instead of
                    // letting it carry on in the old direction.
                    if ((this._lastMoveDir == HeroMoveDirection.Right && this.MoveDirection == HeroMoveDirection.Left) ||
                        (this._lastMoveDir == HeroMoveDirection.Left && this.MoveDirection == HeroMoveDirection.Right) ||
                        (this._lastMoveDir == HeroMoveDirection.Up && this.MoveDirection == HeroMoveDirection.Down) ||
                        (this._lastMoveDir == HeroMoveDirection.Down && this.MoveDirection == HeroMoveDirection.Up))
                    {
                        this.StopRun();
						this.CorrectPosition(stopPos);
						return;
                    }

                    // Otherwise the hero carries on in the flight direction if it is open, and the
                    // RunTo guard passes because the hero has not landed. Example: jump Right,
                    // press Up in flight, then reach a junction with Up blocked and Right open:
                    // the hero runs on to the right.
                    if (this._lastMoveDir == HeroMoveDirection.Right && this._canMoveRight == true)
                    {
						this.RunToRight();
                        this._lastMoveDir = HeroMoveDirection.Right;
						this.CorrectPosition(stopPos);
						return;
                    }
					else if (this._lastMoveDir == HeroMoveDirection.Left && this._canMoveLeft == true)
                    {
						this.RunToLeft();
                        this._lastMoveDir = HeroMoveDirection.Left;
						this.CorrectPosition(stopPos);
						return;
                    }
					else if (this._lastMoveDir == HeroMoveDirection.Up && this._canMoveUp == true)
                    {
						this.RunToUp();
                        this._lastMoveDir = HeroMoveDirection.Up;
						this.CorrectPosition(stopPos);
						return;
                    }
					else if (this._lastMoveDir == HeroMoveDirection.Down && this._canMoveDown == true)
                    {
						this.RunToDown();
                        this._lastMoveDir = HeroMoveDirection.Down;
						this.CorrectPosition(stopPos);
						return;
                    }
					else
					{
						this.StopRun();
						this.CorrectPosition(stopPos);
						return;
					}
                }

                // stop running #2
                if (this._lastMoveDir == HeroMoveDirection.Right && this._canMoveRight == true)
				{
					return;
				}
				else if (this._lastMoveDir == HeroMoveDirection.Left && this._canMoveLeft == true)
				{
					return;
				}
				else if (this._lastMoveDir == HeroMoveDirection.Up && this._canMoveUp == true)
				{
					return;
				}
				else if (this._lastMoveDir == HeroMoveDirection.Down && this._canMoveDown == true)
				{
					return;
				}

				// Reached only when the hero has landed and neither the stored nor the current
				// direction is open here; an open current direction returns above without
				// snapping.
				this.StopRun();
				this.CorrectPosition(stopPos);
            }
		}
		else // one time jump mode
		{
            // Start from standstill: any open direction runs at once, with no snap, since NextMove
            // passes no real position.
            if (this._lastMoveDir == HeroMoveDirection.Idle && this._postJumpLanded == true)
            {
                if (this.MoveDirection == HeroMoveDirection.Right && this._canMoveRight == true)
                    this.RunToRight();
                else if (this.MoveDirection == HeroMoveDirection.Left && this._canMoveLeft == true)
                    this.RunToLeft();
                else if (this.MoveDirection == HeroMoveDirection.Up && this._canMoveUp == true)
                    this.RunToUp();
                else if (this.MoveDirection == HeroMoveDirection.Down && this._canMoveDown == true)
                    this.RunToDown();
			}
			else
            {
                // While moving, only a straight reversal is acted on, and only after landing while
                // _canMoveBack holds; other turns stay stored in MoveDirection for the next
                // checkpoint.
                if (this._postJumpLanded == true && this._canMoveBack == true)
                {
                    if (this._lastMoveDir == HeroMoveDirection.Right && this.MoveDirection == HeroMoveDirection.Left)
                        this.RunToLeft();
                    else if (this._lastMoveDir == HeroMoveDirection.Left && this.MoveDirection == HeroMoveDirection.Right)
                        this.RunToRight();
                    else if (this._lastMoveDir == HeroMoveDirection.Up && this.MoveDirection == HeroMoveDirection.Down)
                        this.RunToDown();
                    else if (this._lastMoveDir == HeroMoveDirection.Down && this.MoveDirection == HeroMoveDirection.Up)
                        this.RunToUp();
                }
			}
		}
	}

	public void NextMove(HeroMoveDirection dir)
	{
        this.MoveDirection = dir;
		// The zero position is never used for snapping in this mode; an Idle direction still stops
		// the hero through StopRun.
		this.DoRunByDirection(Vector3.zero, onlyInvers: true);
	}

	public void DoIdle()
	{
		this.StopRun();
	}

	public void DoRunRight()
	{
        this.NextMove(HeroMoveDirection.Right);
	}

	public void DoRunUp()
	{
		this.NextMove(HeroMoveDirection.Up);
	}

	public void DoRunDown()
	{
        this.NextMove(HeroMoveDirection.Down);
	}

	public void DoRunLeft()
	{
		this.NextMove(HeroMoveDirection.Left);
	}

    private void DoMove()
	{
		if (this._direction != Vector2.zero)
		{
			var lastPos = this.gameObject.transform.localPosition;

			if (this._direction.y < 0 || this._direction.y > 0)
				lastPos.z = lastPos.z + this._direction.y * this.Speed * Time.deltaTime;
			
			if (this._direction.x < 0 || this._direction.x > 0)
				lastPos.x = lastPos.x + this._direction.x * this.Speed * Time.deltaTime;

            this.gameObject.transform.localPosition = lastPos;
		}
	}

	// ---------- UPDATER ---------
	void DoUpdate()
	{
		if (this._controller.IsGameOnPause() == true)
		{
			this.Anim.enabled = false;
			return;
		}
		else this.Anim.enabled = true;

		// After the game ends the hero stops moving and the jump timer stops, while the animator
		// keeps playing.
		if (this._controller.IsGameEnd() == true)
			return;

		this.DoMove();

		// The timer advances only on unpaused steps, so a pause mid-jump keeps the remaining
		// flight time; 0.3 s at a 0.02 s step lasts 15 steps.
		if (this._inJump == true)
		{
			this._jumpTime += Time.deltaTime;
			if (this._jumpTime >= this._jumpTotalTime)
			{
				this._jumpTime = 0f;
				this._inJump = false;
			}
		}
	}

	void FixedUpdate()
	{
		this.DoUpdate();
	}
}
