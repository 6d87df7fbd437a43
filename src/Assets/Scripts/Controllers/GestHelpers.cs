namespace IxradexFramework.Helpers
{
    /// <summary>
    /// Жесты пальцем.
    /// </summary>
    public static class GestHelpers
    {
        // Pixels a finger must travel to count as a swipe
        public static float SwipeTolerance = 0f;
    }
}
