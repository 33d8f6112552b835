using System.Text.RegularExpressions;
using com.daltedor.utils;
using java.io;
using java.util.regex;
using Level = java.util.logging.Level;
using Logger = java.util.logging.Logger;

namespace com.daltedor.common
{
    /// <summary>
    /// File-name, file-system and url helpers. The url work goes through com.daltedor.utils.WebHelpers, so the Java
    /// side normalizes, compares and escapes urls the same way as the .NET side.
    /// </summary>
    public class JFileUtil : java.lang.Object
    {
        private static readonly Logger Log = Logger.getLogger("com.daltedor.common.JFileUtil");

        private static readonly Regex LayoutsVersion = new Regex("/_layouts/\\d+/", RegexOptions.IgnoreCase);
        private static readonly Regex HttpUrl = new Regex("^https?://", RegexOptions.IgnoreCase);
        private static readonly Regex AnyProtocol = new Regex("^[a-z][a-z0-9+.-]*:/*", RegexOptions.IgnoreCase);

        /// <summary>Default longest name kept by shortenFileName.</summary>
        private const int MaxFileNameLength = 128;

        // ---- names --------------------------------------------------------------------------------------------

        private static int lastSeparator(string path)
        {
            return System.Math.Max(path.LastIndexOf('/'), path.LastIndexOf('\\'));
        }

        /// <summary>The part after the last separator.</summary>
        public static string getFileName(string path)
        {
            if (path == null) return null;
            return path.Substring(lastSeparator(path) + 1);
        }

        /// <summary>The part before the last separator ("" when there is none).</summary>
        public static string getDirectoryName(string path)
        {
            if (path == null) return null;
            int i = lastSeparator(path);
            return i < 0 ? "" : path.Substring(0, i);
        }

        private static int extensionDot(string name)
        {
            int dot = name.LastIndexOf('.');
            return dot > lastSeparator(name) ? dot : -1;
        }

        /// <summary>The text after the last dot, e.g. "docx" for "a.docx" and "Key" for "site.Key"; the whole text when there is no dot.</summary>
        public static string getFileExtension(string name)
        {
            if (name == null) return null;
            return name.Substring(name.LastIndexOf('.') + 1);
        }

        /// <summary>The extension without its dot, or "" when the name has none.</summary>
        public static string getFileExtensionIfExists(string name)
        {
            if (name == null) return "";
            int dot = extensionDot(name);
            return dot < 0 ? "" : name.Substring(dot + 1);
        }

        /// <summary>The extension with its dot (".docx"), or "".</summary>
        public static string getFileExtensionWithDot(string name)
        {
            string ext = getFileExtensionIfExists(name);
            return ext.Length == 0 ? "" : "." + ext;
        }

        /// <summary>The part after the last separator without its extension, e.g. "a" for "C:/logs/a.csv".</summary>
        public static string getFileNameWithoutExtension(string name)
        {
            if (name == null) return null;
            name = getFileName(name);
            int dot = extensionDot(name);
            return dot < 0 ? name : name.Substring(0, dot);
        }

        /// <summary>The name with its extension replaced by extension (given without dot; empty drops it).</summary>
        public static string replaceExtension(string name, string extension)
        {
            string bare = getFileNameWithoutExtension(name);
            return JTextUtil.IsNullOrEmpty(extension) ? bare : bare + "." + extension;
        }

        public static bool isDifferentExtension(string name1, string name2)
        {
            return !java.lang.String.instancehelper_equalsIgnoreCase(getFileExtensionIfExists(name1), getFileExtensionIfExists(name2));
        }

        public static string shortenFileName(string name)
        {
            return shortenFileName(name, MaxFileNameLength);
        }

        /// <summary>Cuts the name part so the whole name, extension kept, is at most maxLength long.</summary>
        public static string shortenFileName(string name, int maxLength)
        {
            if (name == null || name.Length <= maxLength) return name;
            string ext = getFileExtensionWithDot(name);
            if (ext.Length >= maxLength) return name.Substring(0, maxLength);
            return getFileNameWithoutExtension(name).Substring(0, maxLength - ext.Length) + ext;
        }

        /// <summary>A file in dir named after name that does not exist yet: "a.txt", then "a (1).txt", "a (2).txt" ...</summary>
        public static File createNewName(string dir, string name)
        {
            File file = new File(dir, name);
            string bare = getFileNameWithoutExtension(name);
            string ext = getFileExtensionWithDot(name);
            for (int i = 1; file.exists(); i++)
                file = new File(dir, bare + " (" + i + ")" + ext);
            return file;
        }

        // ---- files --------------------------------------------------------------------------------------------

        private static string localPath(string path)
        {
            if (path != null && path.StartsWith("file:", System.StringComparison.OrdinalIgnoreCase))
                path = WebHelpers.UnescapeDataStringEx(removeAnyProtocol(path));
            return path;
        }

        public static bool exists(string path)
        {
            return !JTextUtil.IsNullOrEmpty(path) && new File(localPath(path)).exists();
        }

        public static bool isFileExists(string path)
        {
            return !JTextUtil.IsNullOrEmpty(path) && new File(path).isFile();
        }

        public static bool isFolderExists(string path)
        {
            return !JTextUtil.IsNullOrEmpty(path) && new File(path).isDirectory();
        }

        /// <summary>Deletes the file, logging instead of throwing when that fails.</summary>
        public static bool try2RemoveFile(string path)
        {
            return path != null && try2RemoveFile(new File(path));
        }

        public static bool try2RemoveFile(File file)
        {
            try
            {
                return file != null && (!file.exists() || file.delete());
            }
            catch (System.Exception e)
            {
                Log.log(Level.WARNING, "Cannot delete " + file, e);
                return false;
            }
        }

        public static void deleteOnExit(File file)
        {
            if (file != null) file.deleteOnExit();
        }

        /// <summary>Copies the stream into the file (replacing it) and closes both.</summary>
        public static void writeAndCloseStreamToFile(File file, InputStream input)
        {
            FileOutputStream output = null;
            try
            {
                output = new FileOutputStream(file);
                byte[] buffer = new byte[8192];
                int read;
                while ((read = input.read(buffer)) > 0)
                    output.write(buffer, 0, read);
            }
            finally
            {
                safeClose(input);
                if (output != null)
                {
                    try
                    {
                        output.close();
                    }
                    catch (System.Exception e)
                    {
                        Log.log(Level.FINE, "Close failed", e);
                    }
                }
            }
        }

        public static void safeClose(InputStream c)
        {
            if (c == null) return;
            try
            {
                c.close();
            }
            catch (System.Exception e)
            {
                Log.log(Level.FINE, "Close failed", e);
            }
        }

        public static string getTempDir()
        {
            return java.lang.System.getProperty("java.io.tmpdir");
        }

        /// <summary>
        /// A path in a fresh temporary folder named after the last part of nameOrUrl (decoded, without query), so a
        /// download keeps its own name.
        /// </summary>
        public static string getTempFileName(string nameOrUrl)
        {
            string name = getFileName(removeQueryPart(nameOrUrl ?? ""));
            name = WebHelpers.UnescapeDataStringEx(name);
            foreach (char c in System.IO.Path.GetInvalidFileNameChars()) name = name.Replace(c, '_');
            if (name.Length == 0) name = "file";
            File dir = new File(getTempDir(), "daltedor" + System.Guid.NewGuid().ToString("N").Substring(0, 12));
            dir.mkdirs();
            dir.deleteOnExit();
            File file = new File(dir, name);
            file.deleteOnExit();
            return file.getAbsolutePath();
        }

        /// <summary>The workspace (instance) location, or the user's roaming folder when none is set.</summary>
        public static string getUserOSGILocation()
        {
            org.eclipse.core.runtime.IPath location = null;
            try
            {
                location = org.eclipse.core.runtime.Platform.getLocation();
            }
            catch (System.Exception e)
            {
                Log.log(Level.FINE, "No instance location", e);
            }
            if (location != null) return location.toOSString();
            string folder = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Daltedor");
            System.IO.Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>The application folder (the daltedor.library.path property, else the folder of this assembly).</summary>
        private static string appFolder()
        {
            string path = java.lang.System.getProperty("daltedor.library.path");
            return JTextUtil.IsNullOrEmpty(path) ? Utils.binFolder() : path;
        }

        /// <summary>The absolute path of a file of the application folder; null when it is not there.</summary>
        public static string getAppPath(string name)
        {
            File file = new File(appFolder(), name);
            return file.exists() ? file.getAbsolutePath() : null;
        }

        /// <summary>The same for a page in one of its folders; the page's query (page.html?a=b) is no part of the file.</summary>
        public static string getAppPath(string folder, string name)
        {
            File dir = new File(appFolder(), folder);
            return new File(dir, name.Split('?')[0]).exists() ? new File(dir, name).getAbsolutePath() : null;
        }

        /// <summary>The given folders and every folder below them (with includeFiles, their files too).</summary>
        public static java.util.List getFullFolderTrees(string[] paths, bool includeFiles)
        {
            java.util.ArrayList result = new java.util.ArrayList();
            if (paths == null) return result;
            foreach (string path in paths)
                addTree(new File(path), includeFiles, result);
            return result;
        }

        private static void addTree(File file, bool includeFiles, java.util.List result)
        {
            if (file.isDirectory())
            {
                result.add(file.getAbsolutePath());
                File[] children = file.listFiles();
                if (children == null) return;
                foreach (File child in children)
                    addTree(child, includeFiles, result);
            }
            else if (includeFiles && file.isFile())
            {
                result.add(file.getAbsolutePath());
            }
        }

        /// <summary>Writes a Windows internet shortcut "title.url" into folder and returns its path.</summary>
        public static string createInternetShortcut(string folder, string title, string url, string iconFile)
        {
            string name = title ?? "";
            foreach (char c in System.IO.Path.GetInvalidFileNameChars()) name = name.Replace(c, '_');
            File file = new File(folder, name + ".url");
            new File(folder).mkdirs();
            var text = new System.Text.StringBuilder();
            text.Append("[InternetShortcut]\r\n");
            text.Append("URL=").Append(url).Append("\r\n");
            if (!JTextUtil.IsNullOrEmpty(iconFile))
                text.Append("IconFile=").Append(iconFile).Append("\r\nIconIndex=0\r\n");
            try
            {
                System.IO.File.WriteAllText(file.getAbsolutePath(), text.ToString(), System.Text.Encoding.Default);
            }
            catch (System.IO.IOException e)
            {
                throw new IOException(e.Message, e);
            }
            return file.getAbsolutePath();
        }

        public static void sleep(long millis)
        {
            try
            {
                java.lang.Thread.sleep(millis);
            }
            catch (java.lang.InterruptedException)
            {
            }
        }

        // ---- urls ---------------------------------------------------------------------------------------------

        public static string removeTrailingSlash(string url)
        {
            return Utils.removeTrailingSlash(url);
        }

        public static string appendTrailingSlash(string url)
        {
            if (url == null) return null;
            return url.EndsWith("/") ? url : url + "/";
        }

        public static string removeTrailingQuestion(string url)
        {
            return url != null && url.EndsWith("?") ? url.Substring(0, url.Length - 1) : url;
        }

        /// <summary>The url without its query and fragment.</summary>
        public static string removeQueryPart(string url)
        {
            if (url == null) return null;
            int i = url.IndexOfAny(new[] { '?', '#' });
            return i < 0 ? url : url.Substring(0, i);
        }

        /// <summary>Whether url is prefix or lies below it (case and a trailing slash ignored).</summary>
        public static bool urlStartsWith(string url, string prefix)
        {
            return WebHelpers.urlStartsWith(url, prefix);
        }

        public static bool isHttpUrl(string url)
        {
            return url != null && HttpUrl.IsMatch(url.Trim());
        }

        public static string getHost(string url)
        {
            return WebHelpers.getHostPartOfUrl(url);
        }

        /// <summary>Whether both urls have the same host.</summary>
        public static bool isSameDomain(string url1, string url2)
        {
            string host1 = getHost(url1), host2 = getHost(url2);
            return host1 != null && java.lang.String.instancehelper_equalsIgnoreCase(host1, host2);
        }

        /// <summary>
        /// The path of subSiteUrl below parentSiteUrl: "" for the same site, "a/b" for a site below it, null when it
        /// is not below.
        /// </summary>
        public static string getSubSitePath(string parentSiteUrl, string subSiteUrl)
        {
            if (parentSiteUrl == null || subSiteUrl == null) return null;
            string parent = removeTrailingSlash(normalizeUrl(parentSiteUrl, false));
            string sub = removeTrailingSlash(normalizeUrl(subSiteUrl, false));
            if (!urlStartsWith(sub, parent)) return null;
            return sub.Substring(parent.Length).Trim('/');
        }

        public static string removeProtocol(string url, string protocol)
        {
            if (url == null || protocol == null) return url;
            return url.StartsWith(protocol, System.StringComparison.OrdinalIgnoreCase) ? url.Substring(protocol.Length) : url;
        }

        /// <summary>The url without its scheme and the slashes after it ("https://a/b" gives "a/b").</summary>
        public static string removeAnyProtocol(string url)
        {
            return url == null ? null : AnyProtocol.Replace(url, "", 1);
        }

        /// <summary>http becomes https and https http.</summary>
        public static string switchHttpScheme(string url)
        {
            if (url == null) return null;
            if (url.StartsWith("https://", System.StringComparison.OrdinalIgnoreCase)) return "http://" + url.Substring(8);
            if (url.StartsWith("http://", System.StringComparison.OrdinalIgnoreCase)) return "https://" + url.Substring(7);
            return url;
        }

        /// <summary>"/_layouts/15/" and the like become "/_layouts/", so versioned SharePoint pages compare equal.</summary>
        public static string normalizeUrlLayouts(string url)
        {
            return url == null ? null : LayoutsVersion.Replace(url, "/_layouts/");
        }

        public static string normalizeUrl(string url, bool escape)
        {
            return WebHelpers.normalizeUrl(url, escape);
        }

        public static string normalizeUrl(string url, bool escape, bool escapeSpecialCharacters)
        {
            if (!escape) return WebHelpers.normalizeUrl(url);
            return WebHelpers.partialEscapeUrl(WebHelpers.normalizeUrl(url), escapeSpecialCharacters);
        }

        /// <summary>Percent-encodes the text for use as one url component.</summary>
        public static string encodeUrl(string text)
        {
            return WebHelpers.EscapeDataStringEx(text);
        }

        public static string decodeUrl(string url)
        {
            try
            {
                return WebHelpers.UnescapeDataStringEx(url);
            }
            catch (System.Exception e)
            {
                Log.log(Level.FINE, "Cannot decode " + url, e);
                return url;
            }
        }

        /// <summary>Decodes url only when original was escaped, so a plain name holding '%' stays as it is.</summary>
        public static string decodeUrl(string url, string original)
        {
            return original != null && Regex.IsMatch(original, "%[0-9A-Fa-f]{2}") ? decodeUrl(url) : url;
        }

        /// <summary>Escapes what may not stand in a url; reserved characters and existing escapes are kept.</summary>
        public static string escapeUrl(string url)
        {
            return WebHelpers.partialEscapeUrl(url);
        }

        /// <summary>Encoding for the stssync: protocol: every character but letters and digits as %XX (UTF-8).</summary>
        public static string encodeUrlForStssync(string text)
        {
            return encodeAllButAlphanumeric(text, false);
        }

        /// <summary>Encoding for Groove/OneDrive command lines: like stssync, with '-' and '.' kept.</summary>
        public static string encodeUrlForGroove(string text)
        {
            return encodeAllButAlphanumeric(text, true);
        }

        private static string encodeAllButAlphanumeric(string text, bool keepDashAndDot)
        {
            if (text == null) return null;
            var sb = new System.Text.StringBuilder();
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(text))
            {
                char c = (char)b;
                if (b < 0x80 && (char.IsLetterOrDigit(c) || (keepDashAndDot && (c == '-' || c == '.'))))
                    sb.Append(c);
                else
                    sb.Append('%').Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>Replaces the query parameter the pattern finds with param, or appends param when it finds none.</summary>
        public static string replaceOrAddQueryParam(string url, Pattern pattern, string param)
        {
            if (url == null) return null;
            Matcher matcher = pattern.matcher(url);
            if (matcher.find())
                return url.Substring(0, matcher.start()) + param + url.Substring(matcher.end());
            int fragment = url.IndexOf('#');
            string head = fragment < 0 ? url : url.Substring(0, fragment);
            string tail = fragment < 0 ? "" : url.Substring(fragment);
            string separator = head.IndexOf('?') < 0 ? "?" : (head.EndsWith("?") || head.EndsWith("&") ? "" : "&");
            return head + separator + param + tail;
        }

        /// <summary>Removes what the pattern finds and tidies the '?'/'&amp;' separators left behind.</summary>
        public static string removeQueryParam(string url, Pattern pattern)
        {
            if (url == null) return null;
            string result = pattern.matcher(url).replaceAll("");
            result = Regex.Replace(result, "\\?&+", "?");
            result = Regex.Replace(result, "&{2,}", "&");
            result = Regex.Replace(result, "[?&]+(?=#|$)", "");
            return result;
        }
    }
}
