/*
 * Boulder emitter and catcher, chosen by RollDir. With a direction, it waits PreStartTime and then
 * spawns a rollstone prefab under the "Enemies" object every TimeStart seconds, offset 0.3 units
 * toward the roll direction, and calls SetDirection on it. With Idle it never spawns, and instead
 * calls Stopped on any boulder entering its trigger. Its timers advance only while the level
 * controller reports the game as running.
 */
using UnityEngine;

public class RollstoneStarterLogic : MonoBehaviour
{
    public float TimeStart = 6;
    public float PreStartTime;
    public HeroMoveDirection RollDir;

    private float _preStartTime;
    private bool _preStartDoing = true;

    private bool _rolled = false;
    private GameObject _parentCubePlacer;
	private GameObject _rollStone;
    private LevelContoller _controller;
    private float _rollTime;

    void Start ()
    {
        if (_controller == null)
        {
            GameObject levelContoller = GameObject.FindGameObjectWithTag("LevelController");
            _controller = levelContoller.GetComponent<LevelContoller>();
        }
        
        _rollStone = Resources.Load("Prefabs/Traps/rollstonePref", typeof(GameObject)) as GameObject;
        _parentCubePlacer = GameObject.Find("Enemies");

        // _rolled marks an emitter; Idle leaves it false, so the starter only catches boulders.
        _rolled = RollDir == HeroMoveDirection.Idle ? false : true;
    }

    void OnTriggerEnter(Collider other)
    {
        // Emitters ignore boulders entering their trigger, so a boulder spawned inside its own
        // emitter's trigger is not stopped by it.
        if (_rolled)
            return;

        RollstoneLogic rollstoneLogic = other.gameObject.GetComponent<RollstoneLogic>();

        if (rollstoneLogic != null)
        {
            rollstoneLogic.Stopped();
            return;
        }
    }

    private void StartRolling()
    {
        if (RollDir == HeroMoveDirection.Idle)
            return;

        Vector3 pos = new Vector3(0, 0, 0);

        switch (RollDir)
        {
            case HeroMoveDirection.Right:
                pos = new Vector3(0, 0, 0.3f);
                break;
            case HeroMoveDirection.Down:
                pos = new Vector3(0.3f, 0, 0);
                break;
            case HeroMoveDirection.Left:
                pos = new Vector3(0, 0, -0.3f);
                break;
            case HeroMoveDirection.Up:
                pos = new Vector3(-0.3f, 0, 0);
                break;
        }

        // The clone is spawned at the parent's position and reparented; its local position under
        // "Enemies" is then set from this starter's world X and Z plus the offset, with Y at 0.
        GameObject rollStoneObj = Instantiate(_rollStone, _parentCubePlacer.transform.position, Quaternion.identity) as GameObject;
        rollStoneObj.transform.SetParent(_parentCubePlacer.transform);
        rollStoneObj.transform.localPosition = new Vector3(transform.position.x, 0, transform.position.z) + pos;

        RollstoneLogic rollsStoneLogic = rollStoneObj.GetComponent<RollstoneLogic>();
        rollsStoneLogic.SetDirection(RollDir);
    }

	void Update ()
    {
        if (_controller.IsGameNotUpdating())
            return;

        // Timeline example with PreStartTime 2 and TimeStart 6: boulders spawn at about 8 s, 14 s,
        // 20 s and so on. _rollTime resets to 0, so any overshoot past TimeStart is dropped.
        if (_rolled)
        {
            if (_preStartDoing)
            {
                _preStartTime += Time.deltaTime;
                if (_preStartTime >= PreStartTime)
                {
                    _preStartDoing = false;
                }
            }
            else
            {
                _rollTime += Time.deltaTime;
                if (_rollTime >= TimeStart)
                {
                    _rollTime = 0;
                    StartRolling();
                }
            }
        }
    }
}
