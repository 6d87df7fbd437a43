/*
 * Timed door that opens for a given number of seconds and closes itself when the countdown runs
 * out, unless a caller closes it first. Opening and closing play the matching animator trigger and
 * controller sound. They also change access on up to two linked StopLogic checkpoints in the
 * configured direction, granting it on open and revoking it on close.
 */
using UnityEngine;

public class DoorLogic : MonoBehaviour
{
    public bool IsOpen { get; set; }

    public StopLogic CheckpointRef1;
    public LevelCheckpointDirection Checkpoint1DirOpen;
    /// <summary>
    /// Only read here, so opening passes true and closing passes false for this checkpoint's
    /// direction.
    /// </summary>
    private bool Checkpoint1StateOpen = true;

	public StopLogic CheckpointRef2;
	public LevelCheckpointDirection Checkpoint2DirOpen;
	private bool Checkpoint2StateOpen = true;

    private float _timeOpen;
	public Animator Anim;

	private LevelContoller _controller;

	// Use this for initialization
	void Start()
    {
		// Requires an object tagged LevelController in the scene, since GetComponent is called on
		// the search result directly.
		if (_controller == null)
		{
			var lc = GameObject.FindGameObjectWithTag("LevelController");
			_controller = lc.GetComponent<LevelContoller>();
		}
	}

	private LevelCheckpointDirection GetInvertDirection(LevelCheckpointDirection dir)
	{
		if (dir == LevelCheckpointDirection.Right)
			return LevelCheckpointDirection.Left;
		else if (dir == LevelCheckpointDirection.Left)
			return LevelCheckpointDirection.Right;
		else if (dir == LevelCheckpointDirection.Up)
			return LevelCheckpointDirection.Down;
		else if (dir == LevelCheckpointDirection.Down)
			return LevelCheckpointDirection.Up;

		return LevelCheckpointDirection.Left;
	}

	/// <summary>
	/// The timer is overwritten before the open check, so calling again while open restarts the
	/// countdown without replaying the animation: OpenDoor(5) and then OpenDoor(3) two seconds
	/// later closes the door three seconds after the second call.
	/// </summary>
	public void OpenDoor(float addTime)
    {
        this._timeOpen = addTime;

        if (this.IsOpen)
            return;

		this.IsOpen = true;
        this.Anim.SetTrigger("Open");
        _controller.SoundDoorOpen1();

        if (this.CheckpointRef1 != null)
        {
			this.CheckpointRef1.ChangeDirectionAccess(this.Checkpoint1DirOpen, this.Checkpoint1StateOpen);
		}
		if (this.CheckpointRef2 != null)
		{
			this.CheckpointRef2.ChangeDirectionAccess(this.Checkpoint2DirOpen, this.Checkpoint2StateOpen);
		}
	}

    public void CloseDoor()
    {
        if (this.IsOpen == false)
            return;

        this.IsOpen = false;
        this.Anim.SetTrigger("Close");
        _controller.SoundDoorClose1();

		if (this.CheckpointRef1 != null)
		{
			this.CheckpointRef1.ChangeDirectionAccess(this.Checkpoint1DirOpen, !this.Checkpoint1StateOpen);
		}
		if (this.CheckpointRef2 != null)
		{
			this.CheckpointRef2.ChangeDirectionAccess(this.Checkpoint2DirOpen, !this.Checkpoint2StateOpen);
		}
	}

	// Update is called once per frame
	void Update()
    {
		if (_controller.IsGameNotUpdating())
			return;

		if (this.IsOpen == false)
            return;

        this._timeOpen -= Time.deltaTime;
        if (this._timeOpen <= 0)
        {
			this._timeOpen = 0;
			this.CloseDoor();
        }
    }
}
