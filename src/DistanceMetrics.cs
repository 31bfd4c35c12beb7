/// <summary>
/// What a flown distance achieved when it was added to the player's data.
/// </summary>
public enum DistanceMetrics
{
    None,
    BestDistance
}
