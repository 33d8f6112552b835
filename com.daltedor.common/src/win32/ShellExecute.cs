/*
 * Opens URLs on Windows in three ways: through a helper script run by a script-host command,
 * through a browser path read from the registry, or through SWT's program launcher. The script
 * route first copies the script from the classpath into the user's home folder, then inserts a
 * percent-encoded URL into a command template and runs it. connectToOutlook builds an stssync URL
 * from its arguments and sends it down the script route. Each public entry point catches its own
 * exceptions and logs them through the shared logger, so callers get no failure signal.
 */
namespace com.daltedor.common.win32 {
    using global::java.io;
    using global::java.lang;
    using global::java.util.logging;
    
    
    public class ShellExecute : global::java.lang.Object {
        
        private static global::java.util.logging.Logger Log;
        
        /// <summary>
        /// Copies the named classpath resource into the user home directory and returns the file's
        /// absolute path, which openBrowser quotes into its command.
        /// </summary>
        private static string ensureScriptFileExtracted(string scriptFileName) {
            string userHome = java.lang.System.getProperty("user.home");
            global::java.io.File scriptFile = new global::java.io.File(userHome, scriptFileName);
            // A file that already exists is reused as it is and never rewritten, so the copy
            // happens at most once per home directory.
            if (!scriptFile.exists()) {
                global::java.io.InputStream stream = null;
                global::java.io.FileOutputStream outStream = null;
                try {
                    // The leading slash makes the resource name absolute from the classpath root
                    // rather than relative to this class's package.
                    stream = ((global::java.lang.Class)(typeof(ShellExecute))).getResourceAsStream(new global::java.lang.StringBuilder().append("/").append(scriptFileName).toString());
                    if (stream != null) {
                        byte[] buff = new byte[1024];
                        outStream = new global::java.io.FileOutputStream(scriptFile);
                        int count;
                        // Copies in 1024-byte blocks until read returns -1, writing only the count
                        // actually read in each block.
                        while ((count = stream.read(buff)) != -1) {
                            outStream.write(buff, 0, count);
                        }
                    }
                    else {
                        // A missing resource becomes an IOException, which openBrowser's catch
                        // logs.
                        string fail = new global::java.lang.StringBuilder().append(CommonMessages.CouldntFindResource).append(scriptFileName).toString();
                        throw new global::java.io.IOException(fail);
                    }
                }
                finally {
                    // Both streams are closed whether the copy succeeded or threw, each only if it
                    // was opened.
                    if (outStream != null) {
                        outStream.close();
                    }
                    if (stream != null) {
                        stream.close();
                    }
                }
            }
            return scriptFile.getAbsolutePath();
        }
        
        /// <summary>
        /// Executes the given url with default application
        /// </summary>
        public static void openBrowser(string url, string userName, string password) {
            try {
                // Builds the script-host command, the quoted path of the extracted script, and the
                // parameter template that holds the URL placeholder.
                string tempCommand = new global::java.lang.StringBuilder().append(Win32Properties.JScriptCommand).append(global::com.daltedor.common.JTextUtil.quote(ensureScriptFileExtracted(Win32Properties.ShellExeScript))).append(Win32Properties.ShellExeScriptParams).toString();
                // Encoding keeps the URL as one token, because Runtime.exec with a single string
                // splits the command on whitespace.
                string urlwithUserName = encodeArgumentDelimiters(url);
                // The placeholder is first swapped for a fixed marker and the URL is then spliced
                // in with substring, because a replaceFirst replacement string treats '$' and '\'
                // as special and would change or reject URLs that contain them.
                tempCommand = global::java.lang.String.instancehelper_replaceFirst(tempCommand, Win32Properties.URLParamaPattern, "**marker**");
                int len = global::java.lang.String.instancehelper_indexOf(tempCommand, "**marker**");
                // Keeps the text before the marker, inserts the URL, then resumes after the
                // marker's ten characters. If the pattern matched nothing, indexOf gives -1 and
                // substring throws, which the catch below logs.
                tempCommand = new global::java.lang.StringBuilder().append(global::java.lang.String.instancehelper_substring(tempCommand, 0, len)).append(urlwithUserName).append(global::java.lang.String.instancehelper_substring(tempCommand, len + global::java.lang.String.instancehelper_length("**marker**"))).toString();
                global::java.lang.Runtime.getRuntime().exec(tempCommand);
            }
            catch (global::System.Exception e) {
                Log.log(global::java.util.logging.Level.SEVERE, "Error ensuring script file extracted", e);
            }
        }
        
        /// <summary>
        /// Passes its arguments unchanged to openBrowser.
        /// </summary>
        public static void executeUrl(string url, string userName, string password) {
            openBrowser(url, userName, password);
        }
        
        /// <summary>
        /// Percent-encodes quotes, whitespace and control characters so the url stays a single command line argument
        /// </summary>
        private static string encodeArgumentDelimiters(string url) {
            global::java.lang.StringBuilder sb = new global::java.lang.StringBuilder();
            int length = global::java.lang.String.instancehelper_length(url);
            for (int i = 0; i < length; i++) {
                char c = global::java.lang.String.instancehelper_charAt(url, i);
                // Encodes the double quote, every character up to and including space (control
                // characters and space), and DEL; every other character, non-ASCII included, is
                // copied as is.
                if (c == '"' || c <= ' ' || c == (char)127) {
                    // Pads to two hex digits, for example space 32 gives "%20", tab 9 gives "9"
                    // then "%09", and DEL 127 gives "%7F".
                    string hex = global::java.lang.String.instancehelper_toUpperCase(global::java.lang.Integer.toHexString(c));
                    sb.append("%");
                    if (global::java.lang.String.instancehelper_length(hex) < 2) {
                        sb.append("0");
                    }
                    sb.append(hex);
                }
                else {
                    sb.append(c);
                }
            }
            return sb.toString();
        }
        
        static ShellExecute() {
            Log = global::java.util.logging.Logger.getLogger(((global::java.lang.Class)(typeof(ShellExecute))).getName());
        }
        
        public ShellExecute() : 
                base() {
        }
        
        /// <summary>
        /// Reads the browser's location from a registry value under HKEY_LOCAL_MACHINE and launches
        /// it with the URL. Any registry failure or empty value is logged and the method returns
        /// without launching.
        /// </summary>
        public static void openIEBrowser(string url, string userName, string password) {
            string path = Win32Properties.IERegKey;
            string[] pathValue = new string[] {
                    Win32Properties.Path};
            org.eclipse.swt.@internal.win32.TCHAR lpSubKey = new org.eclipse.swt.@internal.win32.TCHAR(0, path, true);
            long[] result = new long[] {
                    0L};
            if (org.eclipse.swt.@internal.win32.OS.RegOpenKeyEx(global::org.eclipse.swt.@internal.win32.OS.HKEY_LOCAL_MACHINE, lpSubKey, 0, global::org.eclipse.swt.@internal.win32.OS.KEY_READ, result) != 0) {
                Log.log(global::java.util.logging.Level.SEVERE, "Error, Failed to open IE path registry key");
                return ;
            }
            org.eclipse.swt.@internal.win32.TCHAR lpValueName = new org.eclipse.swt.@internal.win32.TCHAR(0, pathValue[0], true);
            int[] lpcbData = new int[] {
                    0};
            int[] lpType = new int[] {
                    1024};
            org.eclipse.swt.@internal.win32.TCHAR lpData = new org.eclipse.swt.@internal.win32.TCHAR(0, lpType[0]);
            // The key is closed right after the query and before rc is checked, so the handle is
            // released on both the success and the failure path.
            int rc = org.eclipse.swt.@internal.win32.OS.RegQueryValueEx(result[0], lpValueName, 0L, lpcbData, lpData, lpType);
            org.eclipse.swt.@internal.win32.OS.RegCloseKey(result[0]);
            if (rc != 0) {
                Log.log(global::java.util.logging.Level.SEVERE, "Error, Failed to read IE path registry key");
                return ;
            }
            // Uses the value left in lpType[0], halved and minus one, as the character count; for
            // example 40 keeps the first 19 characters.
            string lpReadValue = global::java.lang.String.instancehelper_substring(lpData.toString(), 0, (lpType[0] / 2) - 1);
            if (global::java.lang.String.instancehelper_length(lpReadValue) == 0) {
                Log.log(global::java.util.logging.Level.SEVERE, "Error, Failed to retrieve IE path");
                return ;
            }
            // A single trailing semicolon is removed so the path can be joined directly with the
            // command pattern.
            if (global::java.lang.String.instancehelper_endsWith(lpReadValue, ";")) {
                lpReadValue = global::java.lang.String.instancehelper_substring(lpReadValue, 0, global::java.lang.String.instancehelper_length(lpReadValue) - 1);
            }
            try {
                string executableToLaunch = new global::java.lang.StringBuilder().append(lpReadValue).append(Win32Properties.IECommandPattern).toString();
                // The URL travels as a separate array element, so exec does not split it and no
                // encoding is needed here.
                global::java.lang.Runtime.getRuntime().exec(new string[] {
                            executableToLaunch, 
                            url});
            }
            catch (global::System.Exception e) {
                Log.log(global::java.util.logging.Level.SEVERE, "Error, Internet Explorer failed to start.", e);
            }
        }
        
        /// <summary>
        /// SWT's Program.launch hands the URL to whatever the system associates with it.
        /// </summary>
        public static void openDefaultBrowser(string url, string userName, string password) {
            global::org.eclipse.swt.program.Program.launch(url);
        }
        
        /// <summary>
        /// Builds an stssync URL from its arguments and opens it through executeUrl, logging rather
        /// than rethrowing any failure.
        /// </summary>
        public static void connectToOutlook(string version, string type, string cmd, string baseUrl, string guid, string siteName, string listName, string listUrl, string uid, string folderUrl, string folderId) {
            string parametr = "stssync://sts/?ver={0}&type={1}&cmd={2}&base-url={3}&guid={4}&site-name={5}&list-name={6}&list-url={7}";
            try {
                // The eight values are passed in the same order as placeholders {0} to {7} in the
                // template.
                string valueAdded = global::com.daltedor.common.JTextUtil.format(parametr, new object[] {
                            version, 
                            type, 
                            cmd, 
                            baseUrl, 
                            guid, 
                            siteName, 
                            listName, 
                            listUrl});
                // uid is appended only when non-empty.
                if (global::com.daltedor.common.JTextUtil.notEmpty(uid)) {
                    valueAdded = new global::java.lang.StringBuilder().append(valueAdded).append("&uid=").append(uid).toString();
                }
                // The folder parameters are appended together, and only when both folderUrl and
                // folderId are non-empty.
                if (global::com.daltedor.common.JTextUtil.notEmpty(folderUrl) && global::com.daltedor.common.JTextUtil.notEmpty(folderId)) {
                    valueAdded = new global::java.lang.StringBuilder().append(valueAdded).append("&folder-url=").append(folderUrl).append("&folder-id=").append(folderId).toString();
                }
                // Empty strings are passed for the user name and password.
                executeUrl(valueAdded, "", "");
            }
            catch (global::System.Exception e) {
                Log.log(global::java.util.logging.Level.SEVERE, "Connect to Outlook failed", e);
            }
        }
    }
}
