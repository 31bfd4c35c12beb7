/// <summary>
/// The colours an aircraft can be painted, and an enemy can wear.
/// </summary>
public enum AircraftColor
{
    Yellow,
    Red,
    Green,
    Orange,
    Pink,
    Blue
}
