/// <summary>
/// The four directions; Up is first and so the default value.
/// </summary>
public enum LevelCheckpointDirection
{
    Up,
    Right,
    Down,
    Left
}
