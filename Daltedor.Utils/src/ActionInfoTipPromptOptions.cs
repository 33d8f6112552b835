namespace Daltedor.Utils
{
    /// <summary>
    /// Stored choice for a tip with an action: Always runs the action without showing the tip,
    /// Never stops showing it.
    /// </summary>
    public enum ActionInfoTipPromptOptions
    {
        Always,
        Never
    }
}
