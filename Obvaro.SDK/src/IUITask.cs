namespace Obvaro.SDK
{
    /// <summary>
    /// Work the sidebar runs on its UI thread.
    /// </summary>
    public interface IUITask
    {
        void run();
    }
}
