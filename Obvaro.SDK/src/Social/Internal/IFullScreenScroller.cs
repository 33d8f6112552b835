using com.daltedor.utils;

namespace Obvaro.SDK.Social.Internal
{
    /// <summary>
    /// Switches the sidebar to one of its full-screen views.
    /// </summary>
    public interface IFullScreenScroller
    {
        void ScrollTo(FullScreenType fsType, IProperties props);
    }
}
