namespace IxradexFramework
{
    /// <summary>
    /// Жизнь приложения.
    /// </summary>
    public class GameLife
    {
        // Saves the game when the application goes to the background
        public void OnApplicationPause(bool pausing)
        {
            if (pausing) { DigoLife.SaveGame(); }
        }
    }
}
