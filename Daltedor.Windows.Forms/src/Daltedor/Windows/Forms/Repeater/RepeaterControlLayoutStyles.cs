namespace Daltedor.Windows.Forms.Repeater
{
    /// <summary>
    /// How a RepeaterControl places its items: one below the other, or one beside the other.
    /// </summary>
    public enum RepeaterControlLayoutStyles
    {
        Vertical,
        Horizontal
    }
}
