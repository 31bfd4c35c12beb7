using UnityEngine;

/// <summary>
/// Shows Chartboost interstitial ads at the game's named locations.
/// </summary>
public class ChartboostHelper : MonoBehaviour
{
    public const string MAIN_MENU_INTERSTITIAL = "Main Menu";
    public const string PAINTSHOP_INTERSTITIAL = "Paint Shop";
    public const string STAGE_INTERSTITIAL = "Stage";

    public void ShowInterstitial(string location)
    {
        Chartboost.CBBinding.showInterstitial(location);
    }
}
