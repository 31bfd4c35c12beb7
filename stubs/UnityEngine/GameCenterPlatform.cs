// Stand-in for the Unity engine's Game Center platform: with no player signed in there is no
// banner to show.
namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
        public static void ShowDefaultAchievementCompletionBanner(bool value)
        {
        }
    }
}
