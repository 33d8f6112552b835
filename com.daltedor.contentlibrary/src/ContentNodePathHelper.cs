/*
 * Extension methods on ContentNode that return its path, escaped through WebHelpers only when the
 * node's site reports the special-characters property as true.
 */
using com.daltedor.utils;
using com.daltedor.utils.log;

namespace com.daltedor.contentlibrary
{
    /// <summary>
    /// Additional ContentNode.getPath() helpers
    /// </summary>
    public static class ContentNodePathHelper
    {
        public static string getPathEscapedSpecial(this ContentNode node)
        {
            string path = node.getPath();

            // allowSpecialCharacters is evaluated here and again on the next line, so the site
            // property is read twice.
            Logger.Debug("In site {0}, SpecialCharactersInFileFolderNames are {1}", node.getSite(), node.allowSpecialCharacters() ? "allowed" : "not allowed");
            return node.allowSpecialCharacters() ? WebHelpers.escapeSpecialCharacters(path) : path;
        }

        public static bool allowSpecialCharacters(this ContentNode node)
        {
            return node.getSite().isTrue(SiteProperties.AllowSpecialCharactersInFileFolderNames);
        }
    }
}
