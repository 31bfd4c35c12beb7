using UnityEngine;

/// <summary>
/// Names the scenes and loads them. The stage is reached through the loading screen, and the
/// upgrades screen goes back to the scene that opened it.
/// </summary>
public static class SceneLoadHelper
{
    public const string MAIN_SCENE_NAME = "MainMenu";
    public const string HANGAR_SCENE_NAME = "Hangar";
    public const string STORE_SCENE_NAME = "Store";
    public const string OPTIONS_SCENE_NAME = "Options";
    public const string ABOUT_SCENE_NAME = "About";
    public const string PAINTSHOP_SCENE_NAME = "PaintShop";
    public const string UPGRADES_SCENE_NAME = "Upgrades";
    public const string STAGE_SCENE_NAME = "Stage";
    public const string LOADING_SCENE_NAME = "Loading";

    static string upgradesBackSceneName = MAIN_SCENE_NAME;

    public static void LoadMainMenu()
    {
        Application.LoadLevel(MAIN_SCENE_NAME);
    }

    public static void LoadHangar()
    {
        Application.LoadLevel(HANGAR_SCENE_NAME);
    }

    public static void LoadStore()
    {
        Application.LoadLevel(STORE_SCENE_NAME);
    }

    public static void LoadOptions()
    {
        Application.LoadLevel(OPTIONS_SCENE_NAME);
    }

    public static void LoadAbout()
    {
        Application.LoadLevel(ABOUT_SCENE_NAME);
    }

    public static void LoadPaintShop()
    {
        Application.LoadLevel(PAINTSHOP_SCENE_NAME);
    }

    /// <summary>
    /// The loading screen opens first and then loads the stage.
    /// </summary>
    public static void LoadStage()
    {
        FakeLoaderManager.nextSceneName = STAGE_SCENE_NAME;
        Application.LoadLevel(LOADING_SCENE_NAME);
    }

    public static void LoadUpgradesWithBackToSceneName(string backSceneName)
    {
        upgradesBackSceneName = backSceneName;
        Application.LoadLevel(UPGRADES_SCENE_NAME);
    }

    public static void UpgradesLoadPreviousScene()
    {
        Application.LoadLevel(upgradesBackSceneName);
    }
}
