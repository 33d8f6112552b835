namespace com.daltedor.common.jface
{
    /// <summary>What a custom tooltip shows: its text and an optional link under it (clone copies both).</summary>
    public class CustomTooltipData : java.lang.Object
    {
        public string text;

        public TableTooltip.RunnableWithText tooltipLink;
    }
}
