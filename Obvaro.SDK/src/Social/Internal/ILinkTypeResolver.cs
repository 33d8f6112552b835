using com.daltedor.utils;

namespace Obvaro.SDK.Social.Internal
{
    /// <summary>
    /// Tells what a link in an activity's text points at; LinkType.None when it cannot tell.
    /// </summary>
    public interface ILinkTypeResolver
    {
        LinkType getLinkTypeProps(IProperties linkProps);
    }
}
