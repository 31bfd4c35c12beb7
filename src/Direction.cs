/// <summary>
/// Where a motor steers this frame.
/// </summary>
public enum Direction
{
    None,
    Left,
    Right
}
