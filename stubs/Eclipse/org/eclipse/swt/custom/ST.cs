// Stand-in for org.eclipse.swt.custom.ST (StyledText's event types and actions: those the code uses).
namespace org.eclipse.swt.custom
{
    public class ST
    {
        public const int PaintObject = 3008;
    }
}
