/*
 * Enemy that patrols by replaying a fixed list of directions, taking the next one at start and at
 * each checkpoint call. DoRunByDirection picks the movement vector and target yaw from that
 * direction and the per-axis permission flags, snapping to the checkpoint's x and z. Every physics
 * step then moves the enemy along the vector and turns it part of the way toward the target yaw.
 * Pausing freezes the animator and stops both, and touching the hero reports a death to the level
 * controller.
 */
using UnityEngine;

public class EnemyRunLogic : MonoBehaviour, IEntityRunning
{
	public Animator Anim;
	public float Speed = 3; // units per sec

	// movement parameters
	public bool IsGroundTap = true;
	/// <summary>
	/// Cycled in order with wraparound; it must hold at least one entry, since Start reads index 0.
	/// </summary>
	public HeroMoveDirection[] Directions;

	private int _totalDirs;
	private int _currDir;

	private LevelContoller _controller;

	// ------ MOVEMENT ------
	private HeroMoveDirection MoveDirection;
	/// <summary>
	/// Planar movement vector: x moves along world x and y along world z, so the four vectors below
	/// mean up = -x, right = +z, down = +x, left = -z.
	/// </summary>
	private Vector2 _direction = Vector2.zero;
	private bool _canMoveUp = true;
	private bool _canMoveRight = true;
	private bool _canMoveDown = true;
	private bool _canMoveLeft = true;
	private Vector3 _rotAxis = new Vector3(0, 1, 0);
	/// <summary>
	/// Left at zero, so right faces yaw 0; up, down and left are 270, 90 and 180 degrees about the
	/// Y axis.
	/// </summary>
	private float _rotRight;
	private float _rotUp = 270;
	private float _rotDown = 90;
	private float _rotLeft = 180;
	private Vector2 _dirU = new Vector2(-1f, 0f);
	private Vector2 _dirR = new Vector2(0f, 1f);
	private Vector2 _dirD = new Vector2(1f, 0f);
	private Vector2 _dirL = new Vector2(0f, -1f);

	private HeroMoveDirection _lastMoveDir;
	private float _rotDist = 10f;
	private Quaternion _destRot = Quaternion.identity;
	private Vector3 _targetRot = Vector3.zero;
	private float _rotateSpeed = 0.4f; // Velocidad de la rotacion


	/// ==========================================================

	// Use this for initialization
	void Start()
	{
		if (_controller == null)
		{
			var lc = GameObject.FindGameObjectWithTag("LevelController");
			_controller = lc.GetComponent<LevelContoller>();
		}

		this._currDir = 0;
		this._totalDirs = this.Directions.Length;
		// Takes the first listed direction and starts running from the current position, so the
		// enemy moves before reaching any checkpoint.
		this.NextDirection();
		this.DoRunByDirection(this.gameObject.transform.localPosition, false);
	}


	// ---------- RUN LOGIC ---------
	private void AnimRun()
	{
	}

	private void AnimStop()
	{
	}


	private void CorrectPosition(Vector3 pos)
	{
		this.gameObject.transform.localPosition = new Vector3(pos.x, this.gameObject.transform.localPosition.y, pos.z);
	}

	private void StopRun()
	{
		this._direction = Vector2.zero;
		this._lastMoveDir = HeroMoveDirection.Idle;
		this.AnimStop();
	}

	private void RunToUp()
	{
		// Re-entering the current direction changes nothing, so repeated checkpoint calls do not
		// reset the target rotation.
		if (this._lastMoveDir == this.MoveDirection)
			return;

		this._direction = this._dirU;
		this._lastMoveDir = this.MoveDirection;
		this.AnimRun();
		this._destRot = Quaternion.AngleAxis(this._rotUp, this._rotAxis);
	}

	private void RunToRight()
	{
		if (this._lastMoveDir == this.MoveDirection)
			return;

		this._direction = this._dirR;
		this._lastMoveDir = this.MoveDirection;
		this.AnimRun();
		this._destRot = Quaternion.AngleAxis(this._rotRight, this._rotAxis);
	}

	private void RunToDown()
	{
		if (this._lastMoveDir == this.MoveDirection)
			return;

		this._direction = this._dirD;
		this._lastMoveDir = this.MoveDirection;
		this.AnimRun();
		this._destRot = Quaternion.AngleAxis(this._rotDown, this._rotAxis);
	}

	private void RunToLeft()
	{
		if (this._lastMoveDir == this.MoveDirection)
			return;

		this._direction = this._dirL;
		this._lastMoveDir = this.MoveDirection;
		this.AnimRun();
		this._destRot = Quaternion.AngleAxis(this._rotLeft, this._rotAxis);
	}

	private void DoRotation(Vector2 lastDir, Vector2 currDir)
	{
		float lastRot = 0f;
		if (lastDir == this._dirU)
			lastRot = this._rotUp;
		else if (lastDir == this._dirR)
			lastRot = this._rotRight;
		else if (lastDir == this._dirD)
			lastRot = this._rotDown;
		else if (lastDir == this._dirL)
			lastRot = this._rotLeft;

		float currRot = 0f;
		if (currDir == this._dirU)
			currRot = this._rotUp;
		else if (currDir == this._dirR)
			currRot = this._rotRight;
		else if (currDir == this._dirD)
			currRot = this._rotDown;
		else if (currDir == this._dirL)
			currRot = this._rotLeft;

		this.gameObject.transform.localRotation = Quaternion.AngleAxis(currRot, this._rotAxis);
	}

	void DoRotateDo()
	{
		Quaternion lastRot = this.transform.rotation;
		// With 0.4 per step, turning from yaw 0 to 90 reaches about 36, then 58, then 71 degrees,
		// slowing as it nears the target; only yaw is taken from the result, so tilt on x and z is
		// kept.
		Quaternion newRot = Quaternion.Slerp(lastRot, this._destRot, this._rotateSpeed); // rotando
		this.transform.eulerAngles = new Vector3(lastRot.eulerAngles.x, newRot.eulerAngles.y, lastRot.eulerAngles.z);
	}

	/// <summary>
	/// These flags default to true and gate which directions DoRunByDirection may start or
	/// continue.
	/// </summary>
	public void SetMightMoveDir(bool up, bool right, bool down, bool left)
	{
		this._canMoveUp = up;
		this._canMoveRight = right;
		this._canMoveDown = down;
		this._canMoveLeft = left;
	}

	/// <summary>
	/// Advances the patrol list first, so each checkpoint hit turns the enemy to the next scripted
	/// direction at the given position.
	/// </summary>
	public void CheckpointRun(Vector3 pos)
	{
		this.NextDirection();
		this.DoRunByDirection(pos, false);
	}

	private void NextDirection()
	{
		this.MoveDirection = this.Directions[this._currDir];
		// Example with Directions = [Right, Up]: Start picks Right and leaves the index at 1, the
		// first checkpoint picks Up and wraps to 0, and the next picks Right again.
		this._currDir++;
		if (this._currDir >= this._totalDirs)
			this._currDir = 0;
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
		if (!onlyInvers)
		{
			// Starts the requested direction if it is allowed and snaps x and z to the stop
			// position, removing drift built up between checkpoints.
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
			else
			{
				// The requested direction is blocked: keep running without snapping if the current
				// direction is still allowed; otherwise stop and snap.
				if (this._lastMoveDir == HeroMoveDirection.Right && this._canMoveRight == true)
					return;
				else if (this._lastMoveDir == HeroMoveDirection.Left && this._canMoveLeft == true)
					return;
				else if (this._lastMoveDir == HeroMoveDirection.Up && this._canMoveUp == true)
					return;
				else if (this._lastMoveDir == HeroMoveDirection.Down && this._canMoveDown == true)
					return;

				this.StopRun();
				this.CorrectPosition(stopPos);
			}
		}
		else // one time mode
		{
			// Reversal-only mode: from standstill any allowed direction may start, while moving
			// only a straight reversal is taken; no position snap is done here.
			if (this._lastMoveDir == HeroMoveDirection.Idle)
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

	private void DoMove()
	{
		if (this._direction != Vector2.zero)
		{
			var lastPos = this.gameObject.transform.localPosition;

			// Example: Speed 3 with a 0.02 s physics step moves 0.06 units per step; inside
			// FixedUpdate, Time.deltaTime returns the fixed step.
			if (this._direction.y < 0 || this._direction.y > 0)
				lastPos.z = lastPos.z + this._direction.y * this.Speed * Time.deltaTime;

			if (this._direction.x < 0 || this._direction.x > 0)
				lastPos.x = lastPos.x + this._direction.x * this.Speed * Time.deltaTime;

			this.gameObject.transform.localPosition = lastPos;
		}
	}


	// ---------- COLLISION WITH HERO ---------
	public void OnCollisionEnter(Collision collision)
	{
		var heroMan = collision.collider.gameObject.GetComponent<HeroMan>();
		if (heroMan == null)
			return;
		_controller.OnHeroDie(2);
	}

	// ---------- UPDATER ---------
	void DoUpdate()
	{
		// While paused the animator is disabled and no movement or rotation is applied; it is
		// re-enabled on the first unpaused step.
		if (_controller.IsGameOnPause() == true)
		{
			this.Anim.enabled = false;
			return;
		}
		else this.Anim.enabled = true;

		this.DoMove();
		this.DoRotateDo();
	}

	void FixedUpdate()
	{
		this.DoUpdate();
	}
}
