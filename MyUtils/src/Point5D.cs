/// <summary>
/// A map entry of four values; IsMapSame pairs entries by D.
/// </summary>
public struct Point5D
{
    public int A;
    public int C;
    public int D;
    public int E;
}
