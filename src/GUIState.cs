/// <summary>
/// Which screen the store-kit test scene draws.
/// </summary>
public enum GUIState
{
    Loading,
    MainUI
}
