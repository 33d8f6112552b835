/*
 * Enumerates seven shell execution modes on the ordinal enum base. The static instances register
 * in declaration order, so Preview takes the first slot, and the inherited FromString finds them
 * by name, ignoring case.
 */
using System;

namespace com.daltedor.utils
{
    [Serializable]
    public class ShellExecuter : BaseHarmonyEnum<ShellExecuter>
    {
        #region Members

        // Declare new instances of thie enum
        public static readonly ShellExecuter Preview = new ShellExecuter("previewtype");
        public static readonly ShellExecuter WebDav = new ShellExecuter("webdav");
        public static readonly ShellExecuter NoEdit = new ShellExecuter("noedit");
        public static readonly ShellExecuter Browser = new ShellExecuter("browser");
        public static readonly ShellExecuter WebApps = new ShellExecuter("webapps");
        public static readonly ShellExecuter EditWebApps = new ShellExecuter("editwebapps");
        public static readonly ShellExecuter Script = new ShellExecuter("script");

        #endregion

        #region Construction


        /// <summary>
        /// Private, so the seven static fields are the only instances and the ordinal list stays
        /// fixed.
        /// </summary>
        private ShellExecuter(string name) : base(name) { }

        #endregion

    }
}
