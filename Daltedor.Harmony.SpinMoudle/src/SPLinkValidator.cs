/*
 * Accepts a link only if it is non-empty and MSGWrapper.IsKnownLink recognises it, so empty links
 * never reach the wrapper.
 */
using com.daltedor.obvaro.bridge;
using com.daltedor.utils;

namespace Daltedor.Harmony.SpinMoudle
{
    public class SPLinkValidator : ILinkValidator
    {
        #region ILinkValidator Members

        public bool LinkValid(string link)
        {
            return link.NotEmpty() && MSGWrapper.IsKnownLink(link);
        }

        #endregion
    }
}
