/// <summary>
/// Four directions plus Idle, which is first and so the default value.
/// </summary>
public enum HeroMoveDirection
{
    Idle,
    Up,
    Right,
    Down,
    Left
}
