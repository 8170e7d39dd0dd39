/// <summary>
/// A grid coordinate.
/// </summary>
public struct Point
{
    public int x;
    public int y;
}
