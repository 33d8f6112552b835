namespace Obvaro.SDK
{
    /// <summary>
    /// The sidebar as upload handlers see it.
    /// </summary>
    public interface ISidebar
    {
        void ShowErrorMessageBox(string msg);
    }
}
