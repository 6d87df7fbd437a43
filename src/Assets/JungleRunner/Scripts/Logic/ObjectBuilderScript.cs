/*
 * Builds a grid level piece by piece: a cursor Position moves in steps of 2 and each placement
 * method instantiates prefabs at that cell, with Position.x becoming local X and Position.y local
 * Z under one of five container objects. Path pieces (lobs) that turn, branch or end also get a
 * StopLogic point whose four CanMove flags list the open sides. Doors get two fully closed stop
 * points on either side and are linked to them. Object names take numbers from two static counters
 * shared by every builder instance.
 */
using UnityEngine;

/// <summary>
/// Object builder script.
/// </summary>
public class ObjectBuilderScript : MonoBehaviour
{
    /// <summary>
    /// Grid cursor for the next placement; the move methods step it by 2, so pieces sit on a 2-unit
    /// grid starting at the container origin.
    /// </summary>
    public Vector2 Position = new Vector2(0,0);

    [Space]
    public GameObject PlacerLobs;
    public GameObject PlacerStops;
    public GameObject PlacerDoors;
    public GameObject PlacerButtons;
    public GameObject PlacerObstacles;

    [Space]
    public MarkerPointer Marker;
    private float _markerTop = -26;
    private float _markerBottom = 20;


    [Space()]
    public GUIStyle BtnStyle;
    public GUIStyle BtnLobStyle;
    public GUIStyle EditorTitleStyle;
    public Texture2D[] BtnLobsTextures;
    public Texture2D[] BtnTrapsTextures;
    public Texture2D[] BtnInterTextures;


    [Space()]
    public GameObject StopPref;
    public GameObject LobDirectPref;
    public GameObject LobTurnPref;
    public GameObject LobCrossPref;
    public GameObject LobStopPref;
    public GameObject LobFourPref;
    public GameObject LobNonePref;
    public GameObject JumperPref;
    public GameObject ThornsPref;

    public GameObject BtnDoorPref;
    public GameObject BtnJumperPref;

    public GameObject DoorPref;

    /// <summary>
    /// Static counter for StopPoint_ names, so numbering carries on across calls and builder
    /// instances: StopPoint_0, StopPoint_1 and so on.
    /// </summary>
    private static int _sopPointNum = 0;
    /// <summary>
    /// One counter for jumpers, thorns, both button kinds and doors, so numbers are unique across
    /// those kinds together: a jumper then thorns gives Jumper_0 then Thorns_1.
    /// </summary>
    private static int _jumpPointNum = 0;

    /// <summary>
    /// Up lowers x by 2: from (4, 6) the cursor goes to (2, 6), and the marker follows so it shows
    /// the cell the next piece will use.
    /// </summary>
    public void ChangePositionUp()
    {
        Position = new Vector2(Position.x - 2, Position.y);
        Marker.SetPosition(Position);
    }

    /// <summary>
    /// Right raises y, which becomes local Z; Left and Right change y while Up and Down change x.
    /// </summary>
    public void ChangePositionRight()
    {
        Position = new Vector2(Position.x, Position.y + 2);
        Marker.SetPosition(Position);
    }

    public void ChangePositionDown()
    {
        Position = new Vector2(Position.x + 2, Position.y);
        Marker.SetPosition(Position);
    }

    public void ChangePositionLeft()
    {
        Position = new Vector2(Position.x, Position.y - 2);
        Marker.SetPosition(Position);
    }

    /// <summary>
    /// Straight piece with no stop point, so nothing on this cell stops a mover; the horizontal
    /// form has no yaw, the vertical form adds 90.
    /// </summary>
    public void LobDirectHorizontal()
    {
        GameObject go = Instantiate(LobDirectPref, Vector3.zero, Quaternion.AngleAxis(-90,new Vector3(1,0,0))) as GameObject;
        // SetParent keeps the world pose, so the Instantiate rotation stays a world rotation;
        // localPosition is set afterwards so the cell lands exactly relative to the container.
        go.transform.SetParent(PlacerLobs.transform);
        // Lobs sit at height -1.5; their stop points use -1.44, just above on the same cell.
        go.transform.localPosition = new Vector3(Position.x, -1.5f, Position.y);
    }

    public void LobDirectVertical()
    {
        GameObject go = Instantiate(LobDirectPref, Vector3.zero, Quaternion.Euler(-90,90,0)) as GameObject;
        go.transform.SetParent(PlacerLobs.transform);
        go.transform.localPosition = new Vector3(Position.x, -1.5f, Position.y);
    }

    /// <summary>
    /// Four-way junction, the only placement whose stop point opens all four sides.
    /// </summary>
    public void LobFour()
    {
        GameObject go = Instantiate(LobFourPref, Vector3.zero, Quaternion.AngleAxis(-90, new Vector3(1, 0, 0))) as GameObject;
        go.transform.SetParent(PlacerLobs.transform);
        go.transform.localPosition = new Vector3(Position.x, -1.5f, Position.y);

        // StopPref must carry a StopLogic, since its flags are written straight after
        // GetComponent.
        GameObject goStop = Instantiate(StopPref, Vector3.zero, Quaternion.identity) as GameObject;
        goStop.name = "StopPoint_" + (_sopPointNum++);
        goStop.transform.SetParent(PlacerStops.transform);
        goStop.transform.localPosition = new Vector3(Position.x, -1.44f, Position.y);
        StopLogic sl = goStop.GetComponent<StopLogic>();
        sl.CanMoveUp = true; sl.CanMoveRight = true; sl.CanMoveDown = true; sl.CanMoveLeft = true;

    }

    /// <summary>
    /// Blank piece: no stop point is created.
    /// </summary>
    public void LobNone()
    {
        GameObject go = Instantiate(LobNonePref, Vector3.zero, Quaternion.AngleAxis(-90, new Vector3(1, 0, 0))) as GameObject;
        go.transform.SetParent(PlacerLobs.transform);
        go.transform.localPosition = new Vector3(Position.x, -1.5f, Position.y);
    }

    /// <summary>
    /// The four turn methods share one prefab and differ only in yaw and flags: yaw 0 opens Right
    /// and Down, -90 Up and Right, 180 Up and Left, 90 Left and Down, so each 90-degree turn of the
    /// model shifts the open pair by one side.
    /// </summary>
    public void LobRightDown()
    {
        GameObject go = Instantiate(LobTurnPref, Vector3.zero, Quaternion.AngleAxis(-90, new Vector3(1, 0, 0))) as GameObject;
        go.transform.SetParent(PlacerLobs.transform);
        go.transform.localPosition = new Vector3(Position.x, -1.5f, Position.y);

        GameObject goStop = Instantiate(StopPref, Vector3.zero, Quaternion.identity) as GameObject;
        goStop.name = "StopPoint_" + (_sopPointNum++);
        goStop.transform.SetParent(PlacerStops.transform);
        goStop.transform.localPosition = new Vector3(Position.x, -1.44f, Position.y);
        StopLogic sl = goStop.GetComponent<StopLogic>();
        sl.CanMoveUp = false; sl.CanMoveRight = true; sl.CanMoveDown = true; sl.CanMoveLeft = false;

    }

    public void LobUpRight()
    {
        GameObject go = Instantiate(LobTurnPref, Vector3.zero, Quaternion.Euler(-90,-90,0)) as GameObject;
        go.transform.SetParent(PlacerLobs.transform);
        go.transform.localPosition = new Vector3(Position.x, -1.5f, Position.y);

        GameObject goStop = Instantiate(StopPref, Vector3.zero, Quaternion.identity) as GameObject;
        goStop.name = "StopPoint_" + (_sopPointNum++);
        goStop.transform.SetParent(PlacerStops.transform);
        goStop.transform.localPosition = new Vector3(Position.x, -1.44f, Position.y);
        StopLogic sl = goStop.GetComponent<StopLogic>();
        sl.CanMoveUp = true; sl.CanMoveRight = true; sl.CanMoveDown = false; sl.CanMoveLeft = false;

    }

    public void LobUpLeft()
    {
        GameObject go = Instantiate(LobTurnPref, Vector3.zero, Quaternion.Euler(-90, 180, 0)) as GameObject;
        go.transform.SetParent(PlacerLobs.transform);
        go.transform.localPosition = new Vector3(Position.x, -1.5f, Position.y);

        GameObject goStop = Instantiate(StopPref, Vector3.zero, Quaternion.identity) as GameObject;
        goStop.name = "StopPoint_" + (_sopPointNum++);
        goStop.transform.SetParent(PlacerStops.transform);
        goStop.transform.localPosition = new Vector3(Position.x, -1.44f, Position.y);
        StopLogic sl = goStop.GetComponent<StopLogic>();
        sl.CanMoveUp = true; sl.CanMoveRight = false; sl.CanMoveDown = false; sl.CanMoveLeft = true;

    }

    public void LobLeftDown()
    {
        GameObject go = Instantiate(LobTurnPref, Vector3.zero, Quaternion.Euler(-90, 90, 0)) as GameObject;
        go.transform.SetParent(PlacerLobs.transform);
        go.transform.localPosition = new Vector3(Position.x, -1.5f, Position.y);

        GameObject goStop = Instantiate(StopPref, Vector3.zero, Quaternion.identity) as GameObject;
        goStop.name = "StopPoint_" + (_sopPointNum++);
        goStop.transform.SetParent(PlacerStops.transform);
        goStop.transform.localPosition = new Vector3(Position.x, -1.44f, Position.y);
        StopLogic sl = goStop.GetComponent<StopLogic>();
        sl.CanMoveUp = false; sl.CanMoveRight = false; sl.CanMoveDown = true; sl.CanMoveLeft = true;

    }

    /// <summary>
    /// T-junction: each cross method closes the one side opposite its name; LobCrossUp (yaw 180)
    /// closes Down, Right (-90) closes Left, Down (0) closes Up, Left (90) closes Right.
    /// </summary>
    public void LobCrossUp()
    {
        GameObject go = Instantiate(LobCrossPref, Vector3.zero, Quaternion.Euler(-90, 180, 0)) as GameObject;
        go.transform.SetParent(PlacerLobs.transform);
        go.transform.localPosition = new Vector3(Position.x, -1.5f, Position.y);

        GameObject goStop = Instantiate(StopPref, Vector3.zero, Quaternion.identity) as GameObject;
        goStop.name = "StopPoint_" + (_sopPointNum++);
        goStop.transform.SetParent(PlacerStops.transform);
        goStop.transform.localPosition = new Vector3(Position.x, -1.44f, Position.y);
        StopLogic sl = goStop.GetComponent<StopLogic>();
        sl.CanMoveUp = true; sl.CanMoveRight = true; sl.CanMoveDown = false; sl.CanMoveLeft = true;

    }

    public void LobCrossRight()
    {
        GameObject go = Instantiate(LobCrossPref, Vector3.zero, Quaternion.Euler(-90, -90,0)) as GameObject;
        go.transform.SetParent(PlacerLobs.transform);
        go.transform.localPosition = new Vector3(Position.x, -1.5f, Position.y);

        GameObject goStop = Instantiate(StopPref, Vector3.zero, Quaternion.identity) as GameObject;
        goStop.name = "StopPoint_" + (_sopPointNum++);
        goStop.transform.SetParent(PlacerStops.transform);
        goStop.transform.localPosition = new Vector3(Position.x, -1.44f, Position.y);
        StopLogic sl = goStop.GetComponent<StopLogic>();
        sl.CanMoveUp = true; sl.CanMoveRight = true; sl.CanMoveDown = true; sl.CanMoveLeft = false;

    }

    public void LobCrossDown()
    {
        GameObject go = Instantiate(LobCrossPref, Vector3.zero, Quaternion.Euler(-90, 0, 0)) as GameObject;
        go.transform.SetParent(PlacerLobs.transform);
        go.transform.localPosition = new Vector3(Position.x, -1.5f, Position.y);

        GameObject goStop = Instantiate(StopPref, Vector3.zero, Quaternion.identity) as GameObject;
        goStop.name = "StopPoint_" + (_sopPointNum++);
        goStop.transform.SetParent(PlacerStops.transform);
        goStop.transform.localPosition = new Vector3(Position.x, -1.44f, Position.y);
        StopLogic sl = goStop.GetComponent<StopLogic>();
        sl.CanMoveUp = false; sl.CanMoveRight = true; sl.CanMoveDown = true; sl.CanMoveLeft = true;

    }

    public void LobCrossLeft()
    {
        GameObject go = Instantiate(LobCrossPref, Vector3.zero, Quaternion.Euler(-90, 90, 0)) as GameObject;
        go.transform.SetParent(PlacerLobs.transform);
        go.transform.localPosition = new Vector3(Position.x, -1.5f, Position.y);

        GameObject goStop = Instantiate(StopPref, Vector3.zero, Quaternion.identity) as GameObject;
        goStop.name = "StopPoint_" + (_sopPointNum++);
        goStop.transform.SetParent(PlacerStops.transform);
        goStop.transform.localPosition = new Vector3(Position.x, -1.44f, Position.y);
        StopLogic sl = goStop.GetComponent<StopLogic>();
        sl.CanMoveUp = true; sl.CanMoveRight = false; sl.CanMoveDown = true; sl.CanMoveLeft = true;

    }

    /// <summary>
    /// Dead end: exactly one side is open, the one opposite the name; LobStopUp (yaw 0) opens only
    /// Down, Right (90) only Left, Down (180) only Up, Left (-90) only Right.
    /// </summary>
    public void LobStopUp()
    {
        GameObject go = Instantiate(LobStopPref, Vector3.zero, Quaternion.Euler(-90, 0, 0)) as GameObject;
        go.transform.SetParent(PlacerLobs.transform);
        go.transform.localPosition = new Vector3(Position.x, -1.5f, Position.y);

        GameObject goStop = Instantiate(StopPref, Vector3.zero, Quaternion.identity) as GameObject;
        goStop.name = "StopPoint_" + (_sopPointNum++);
        goStop.transform.SetParent(PlacerStops.transform);
        goStop.transform.localPosition = new Vector3(Position.x, -1.44f, Position.y);
        StopLogic sl = goStop.GetComponent<StopLogic>();
        sl.CanMoveUp = false; sl.CanMoveRight = false; sl.CanMoveDown = true; sl.CanMoveLeft = false;

    }

    public void LobStopRight()
    {
        GameObject go = Instantiate(LobStopPref, Vector3.zero, Quaternion.Euler(-90, 90, 0)) as GameObject;
        go.transform.SetParent(PlacerLobs.transform);
        go.transform.localPosition = new Vector3(Position.x, -1.5f, Position.y);

        GameObject goStop = Instantiate(StopPref, Vector3.zero, Quaternion.identity) as GameObject;
        goStop.name = "StopPoint_" + (_sopPointNum++);
        goStop.transform.SetParent(PlacerStops.transform);
        goStop.transform.localPosition = new Vector3(Position.x, -1.44f, Position.y);
        StopLogic sl = goStop.GetComponent<StopLogic>();
        sl.CanMoveUp = false; sl.CanMoveRight = false; sl.CanMoveDown = false; sl.CanMoveLeft = true;

    }

    public void LobStopDown()
    {
        GameObject go = Instantiate(LobStopPref, Vector3.zero, Quaternion.Euler(-90, 180, 0)) as GameObject;
        go.transform.SetParent(PlacerLobs.transform);
        go.transform.localPosition = new Vector3(Position.x, -1.5f, Position.y);

        GameObject goStop = Instantiate(StopPref, Vector3.zero, Quaternion.identity) as GameObject;
        goStop.name = "StopPoint_" + (_sopPointNum++);
        goStop.transform.SetParent(PlacerStops.transform);
        goStop.transform.localPosition = new Vector3(Position.x, -1.44f, Position.y);
        StopLogic sl = goStop.GetComponent<StopLogic>();
        sl.CanMoveUp = true; sl.CanMoveRight = false; sl.CanMoveDown = false; sl.CanMoveLeft = false;

    }

    public void LobStopLeft()
    {
        GameObject go = Instantiate(LobStopPref, Vector3.zero, Quaternion.Euler(-90,-90 , 0)) as GameObject;
        go.transform.SetParent(PlacerLobs.transform);
        go.transform.localPosition = new Vector3(Position.x, -1.5f, Position.y);

        GameObject goStop = Instantiate(StopPref, Vector3.zero, Quaternion.identity) as GameObject;
        goStop.name = "StopPoint_" + (_sopPointNum++);
        goStop.transform.SetParent(PlacerStops.transform);
        goStop.transform.localPosition = new Vector3(Position.x, -1.44f, Position.y);
        StopLogic sl = goStop.GetComponent<StopLogic>();
        sl.CanMoveUp = false; sl.CanMoveRight = true; sl.CanMoveDown = false; sl.CanMoveLeft = false;

    }

    /// <summary>
    /// The jumper goes under the button container at height -0.469 and starts with JumpDir Idle; a
    /// jump button can later redirect it through ChangeDirection.
    /// </summary>
    public void PlaceJumper()
    {
        GameObject go = Instantiate(JumperPref, Vector3.zero, Quaternion.Euler(0, 0, 0)) as GameObject;
        go.name = "Jumper_" + (_jumpPointNum++);
        go.transform.SetParent(PlacerButtons.transform);
        go.transform.localPosition = new Vector3(Position.x, -0.469f, Position.y);
        JumperLogic l = go.GetComponent<JumperLogic>();
        l.JumpDir = HeroMoveDirection.Idle;
    }

    /// <summary>
    /// Obstacle at height 0 under the obstacle container; no lob or stop point is added for its
    /// cell.
    /// </summary>
    public void PlaceThorns()
    {
        GameObject go = Instantiate(ThornsPref, Vector3.zero, Quaternion.Euler(0, 0, 0)) as GameObject;
        go.name = "Thorns_" + (_jumpPointNum++);
        go.transform.SetParent(PlacerObstacles.transform);
        go.transform.localPosition = new Vector3(Position.x, 0f, Position.y);
    }

    /// <summary>
    /// Both button kinds sit at height 0 under the button container, and nothing is linked here,
    /// neither a door nor jumpers.
    /// </summary>
    public void PlaceDoorButton()
    {
        GameObject go = Instantiate(BtnDoorPref, Vector3.zero, Quaternion.Euler(0, 0, 0)) as GameObject;
        go.name = "BtnDoor_" + (_jumpPointNum++);
        go.transform.SetParent(PlacerButtons.transform);
        go.transform.localPosition = new Vector3(Position.x, 0f, Position.y);
    }

    public void PlaceJumperButton()
    {
        GameObject go = Instantiate(BtnJumperPref, Vector3.zero, Quaternion.Euler(0, 0, 0)) as GameObject;
        go.name = "BtnJumper_" + (_jumpPointNum++);
        go.transform.SetParent(PlacerButtons.transform);
        go.transform.localPosition = new Vector3(Position.x, 0f, Position.y);
    }

    /// <summary>
    /// Door across Up/Down travel. Stop points go at x+2, the cell ChangePositionDown would reach,
    /// and x-2, the cell Up would reach, both with every side closed. Example: a cursor at (4, 6)
    /// puts stops at (6, 6) and (2, 6) and the door at (4, 6). Each call uses two stop numbers and
    /// one shared number.
    /// </summary>
    public void PlaceDoorVert()
    {
        GameObject goStop = Instantiate(StopPref, Vector3.zero, Quaternion.identity) as GameObject;
        goStop.name = "StopPoint_" + (_sopPointNum++);
        goStop.transform.SetParent(PlacerStops.transform);
        goStop.transform.localPosition = new Vector3(Position.x + 2, -1.44f, Position.y);
        StopLogic sl = goStop.GetComponent<StopLogic>();
        sl.CanMoveUp = false; sl.CanMoveRight = false; sl.CanMoveDown = false; sl.CanMoveLeft = false;

        goStop = Instantiate(StopPref, Vector3.zero, Quaternion.identity) as GameObject;
        goStop.name = "StopPoint_" + (_sopPointNum++);
        goStop.transform.SetParent(PlacerStops.transform);
        goStop.transform.localPosition = new Vector3(Position.x - 2, -1.44f, Position.y);
        StopLogic sl2 = goStop.GetComponent<StopLogic>();
        sl2.CanMoveUp = false; sl2.CanMoveRight = false; sl2.CanMoveDown = false; sl2.CanMoveLeft = false;

        // Door at height 0.24 with no yaw (PlaceDoorHor turns it 90); no lob is placed under it.
        GameObject goDoor = Instantiate(DoorPref, Vector3.zero, Quaternion.Euler(0, 0, 0)) as GameObject;
        goDoor.name = "Door_" + (_jumpPointNum++);
        goDoor.transform.SetParent(PlacerDoors.transform);
        goDoor.transform.localPosition = new Vector3(Position.x , 0.24f, Position.y);
        DoorLogic dl = goDoor.GetComponent<DoorLogic>();
        // The lower point is given Up and the upper one Down, so each checkpoint's open direction
        // faces the door cell.
        dl.CheckpointRef1 = sl;
        dl.Checkpoint1DirOpen = LevelCheckpointDirection.Up;
        dl.CheckpointRef2 = sl2;
        dl.Checkpoint2DirOpen = LevelCheckpointDirection.Down;
    }

    /// <summary>
    /// Same layout turned sideways: stop points at y+2 (the Right neighbour) and y-2 (the Left
    /// neighbour), with the door yawed 90 between them.
    /// </summary>
    public void PlaceDoorHor()
    {
        GameObject goStop = Instantiate(StopPref, Vector3.zero, Quaternion.identity) as GameObject;
        goStop.name = "StopPoint_" + (_sopPointNum++);
        goStop.transform.SetParent(PlacerStops.transform);
        goStop.transform.localPosition = new Vector3(Position.x, -1.44f, Position.y + 2);
        StopLogic sl = goStop.GetComponent<StopLogic>();
        sl.CanMoveUp = false; sl.CanMoveRight = false; sl.CanMoveDown = false; sl.CanMoveLeft = false;

        goStop = Instantiate(StopPref, Vector3.zero, Quaternion.identity) as GameObject;
        goStop.name = "StopPoint_" + (_sopPointNum++);
        goStop.transform.SetParent(PlacerStops.transform);
        goStop.transform.localPosition = new Vector3(Position.x , -1.44f, Position.y - 2);
        StopLogic sl2 = goStop.GetComponent<StopLogic>();
        sl2.CanMoveUp = false; sl2.CanMoveRight = false; sl2.CanMoveDown = false; sl2.CanMoveLeft = false;

        GameObject goDoor = Instantiate(DoorPref, Vector3.zero, Quaternion.Euler(0, 90, 0)) as GameObject;
        goDoor.name = "Door_" + (_jumpPointNum++);
        goDoor.transform.SetParent(PlacerDoors.transform);
        goDoor.transform.localPosition = new Vector3(Position.x, 0.24f, Position.y );
        DoorLogic dl = goDoor.GetComponent<DoorLogic>();
        // The Right-side point is given Left and the Left-side one Right, again each facing the
        // door cell.
        dl.CheckpointRef1 = sl;
        dl.Checkpoint1DirOpen = LevelCheckpointDirection.Left;
        dl.CheckpointRef2 = sl2;
        dl.Checkpoint2DirOpen = LevelCheckpointDirection.Right;
    }
}
