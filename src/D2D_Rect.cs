/// <summary>
/// Integer bounds on both axes, plus a split ordering that can keep the largest or smallest part.
/// </summary>
public struct D2D_Rect
{
    public int XMin;
    public int XMax;
    public int YMin;
    public int YMax;
}

public enum D2D_SplitOrder
{
    Default,
    KeepLargest,
    KeepSmallest
}
