namespace Daltedor.Utils
{
    /// <summary>
    /// Where an InfoTip's pointer sits on the tip; the pointer's point is InfoTip.PointTo.
    /// </summary>
    public enum PointerLocation
    {
        Top,
        TopLeft,
        TopRight,
        BottomRight,
        BottomLeft,
        Center
    }
}
