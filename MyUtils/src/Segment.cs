/// <summary>
/// A line segment from startpoint to endpoint.
/// </summary>
public struct Segment
{
    public UnityEngine.Vector2 startpoint;
    public UnityEngine.Vector2 endpoint;
}
