using UnityEngine;

/// <summary>
/// Whatever runs from stop point to stop point.
/// </summary>
public interface IEntityRunning
{
    void SetMightMoveDir(bool up, bool right, bool down, bool left);

    void CheckpointRun(Vector3 pos);
}
