using UnityEngine;

namespace IxradexFramework.Helpers
{
    /// <summary>
    /// Размеры экрана.
    /// </summary>
    public static class DisplayHelper
    {
        // A swipe is a twentieth of the screen's height
        private const float _swipeShare = 0.05f;

        public static void UpdateScreenSacle()
        {
            GestHelpers.SwipeTolerance = Screen.height * _swipeShare;
        }
    }
}
