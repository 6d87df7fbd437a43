/*
 * Pressure plate that drives up to three doors. A trigger entry by the hero, by an enemy with
 * IsGroundTap set, or by an object carrying RollstoneLogic plays the click animation and sound.
 * Then, for each assigned door, it either closes the door or opens it for that door's time.
 */
using UnityEngine;

public class GroundButtonLogic : MonoBehaviour
{
    public DoorLogic Door1Ref;
    /// <summary>
    /// Seconds the door stays open, passed to OpenDoor; ignored when Door1OnClose is set.
    /// </summary>
    public float Door1Times;
    public bool Door1OnClose;

    public DoorLogic Door2Ref;
    public float Door2Times;
    public bool Door2OnClose;

    public DoorLogic Door3Ref;
    public float Door3Times;
    public bool Door3OnClose;

    public Animator Anim;

    private LevelContoller _controller;

	// Use this for initialization
	void Start()
    {
		if (_controller == null)
		{
			var lc = GameObject.FindGameObjectWithTag("LevelController");
			_controller = lc.GetComponent<LevelContoller>();
		}

    }


	/// <summary>
	/// Each qualifying entry fires again, so stepping on the plate while a door is open restarts
	/// that door's countdown.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		var heroMan = other.gameObject.GetComponent<HeroMan>();
		if (heroMan != null)
		{
			this.TriggerOn();
			return;
		}

		var enemyMan = other.gameObject.GetComponent<EnemyRunLogic>();
		if (enemyMan != null && enemyMan.IsGroundTap == true)
		{
			this.TriggerOn();
			return;
		}

		var rollstoneLogic = other.gameObject.GetComponent<RollstoneLogic>();
		if (rollstoneLogic != null)
		{
			this.TriggerOn();
			return;
		}

	}


	private void TriggerOn()
    {
        this.Anim.SetTrigger("Click");
        _controller.SoundGroundButtonClick1();

        // Empty slots are skipped, so one or two doors can be wired and the rest left unset.
        if (this.Door1Ref != null)
        {
            if (this.Door1OnClose)
                this.Door1Ref.CloseDoor();
            else
                this.Door1Ref.OpenDoor(this.Door1Times);
        }
        if (this.Door2Ref != null)
        {
            if (this.Door2OnClose)
                this.Door2Ref.CloseDoor();
            else
                this.Door2Ref.OpenDoor(this.Door2Times);
        }
        if (this.Door3Ref != null)
        {
            if (this.Door3OnClose)
                this.Door3Ref.CloseDoor();
            else
                this.Door3Ref.OpenDoor(this.Door3Times);
        }
    }

}
