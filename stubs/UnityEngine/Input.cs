// Stand-in for the Unity engine's Input: the host sets what the player's finger, keys and tilt do.
namespace UnityEngine
{
    public static class Input
    {
        /// <summary>Set by the host: a finger is on the screen at mousePosition.</summary>
        public static bool fingerDown;
        /// <summary>Set by the host: the key released this frame.</summary>
        public static KeyCode releasedKey;
        public static Vector3 mousePosition;
        public static Vector3 acceleration;

        public static bool GetMouseButton(int button)
        {
            return button == 0 && fingerDown;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return key == releasedKey;
        }
    }
}
