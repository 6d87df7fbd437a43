/*
 * Four directions plus None, which is first and so the default value.
 */
namespace IxradexFramework.Helpers
{
    public enum MoveDirection
    {
        None,
        Up,
        Right,
        Down,
        Left
    }
}
