/*
 * Turns the command line into a BrowserHostArgs. Seven fixed positional arguments come first, then
 * optional groups that must appear in this order: any number of --plugin name pairs, five
 * authentication arguments, -debug, and --allow-local-file-access. Tokens left after these are
 * ignored, and plugin names become listener objects through CreatePlugin.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using Daltedor.Native;
using Daltedor.Utils;
using com.daltedor.utils;

namespace Obvaro.BrowserHost {

	public class BrowserHostArgs {
		public string Url { get; set; }
		public string ExternalContext { get; set; }
		public IntPtr OwnerHWND { get; set; }
		public string AppName { get; set; }
		public bool AllowContextMenu { get; set; }
		public bool HideJsErrors { get; set; }
		public bool SendCommandSync { get; set; }
		public bool Debug { get; set; }
		public bool AllowLocalFileAccess { get; set; }
		public IBrowserHostListener[] plugins;

		public AuthArgs authArgs { get; set; }
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public static BrowserHostArgs Parse(string[] args) {

			long ownerHandle = 0;
			// A handle that does not parse leaves ownerHandle at 0, so OwnerHWND becomes
			// IntPtr.Zero.
			long.TryParse(args[0], out ownerHandle);
			IntPtr ownerHWND = new IntPtr(ownerHandle);
            // Boolean.Parse accepts only true or false in any case and throws otherwise; fewer
            // than seven arguments makes the indexing throw.
            var result = new BrowserHostArgs {
                                                OwnerHWND = ownerHWND,
			                                     Url = args[1],
			                                     ExternalContext = args[2],
			                                     AppName = args[3],
                                                 AllowContextMenu = Boolean.Parse(args[4]),
                                                 HideJsErrors = Boolean.Parse(args[5]),
                                                 SendCommandSync = Boolean.Parse(args[6]),
                                                 AllowLocalFileAccess = false
			                                 };
			args = ArrayUtils.SubArray(args, 7);
			var plugins = new List<IBrowserHostListener>();
			while (args.Length >= 2 && args[0] == "--plugin") {
				plugins.Add(CreatePlugin(args[1]));
				args = ArrayUtils.SubArray(args, 2);
			}
			result.plugins = plugins.ToArray();
			// Any five or more remaining tokens are taken as authentication arguments, whatever
			// they contain. For example, after a plugin pair, u p a b c -debug gives five auth
			// arguments and leaves -debug for the next check.
			if (args.Length >= 5) {
				result.authArgs = AuthArgs.Create(ArrayUtils.SubArray(args, 0, 5));
				args = ArrayUtils.SubArray(args, 5);
			}
            if (args.Length >= 1 && CultureUtils.EqualsIgnoreCase(args[0], "-debug")) {
				args = ArrayUtils.SubArray(args, 1);
				result.Debug = true;
			}
            if (args.Length >= 1 && CultureUtils.EqualsIgnoreCase(args[0], "--allow-local-file-access")) {
                args = ArrayUtils.SubArray(args, 1);
                result.AllowLocalFileAccess = true;
			}
			return result;
		}

		/// <summary>
		/// Each recognized plugin value gets its own listener; anything else gets a BasePlugin, and
		/// only a name FromString does not recognize is logged.
		/// </summary>
		static IBrowserHostListener CreatePlugin(string pluginName) {
			var plugin = BrowserHostPlugins.FromString(pluginName);

            if (plugin == BrowserHostPlugins.YammerPlugin)
                return new YammerPlugin();
            if (plugin == BrowserHostPlugins.CollagePlugin)
                return new CollagePlugin();
            if (plugin == BrowserHostPlugins.OnBoardingPlugin)
                return new OnBoardingPlugin();
            if (plugin == BrowserHostPlugins.DrillDownPlugin)
                return new DrillDownPlugin();

            if (plugin == null)
                Log.ErrorFormat("Unknown plugin: {0}", pluginName);
            
            return new BasePlugin();
		}
	}

}
