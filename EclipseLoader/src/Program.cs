/*
 * Entry point that configures Java system properties so that Equinox uses AssemblyFrameworkAdaptor
 * and the assembly class loading hook. It copies the optional library path and temp directory from
 * the arguments and routes Java logging into log4net. It then runs the Equinox launcher with the
 * unchanged arguments, and any exception from the launcher is logged as SEVERE.
 */
using System;
using java.util.logging;
using org.eclipse.osgi.framework.@internal.core;
using org.eclipse.osgi.framework.log;
using System.IO;

namespace EclipseLoader
{
	public class Program
	{
		public const string DaltedorLibPath = "daltedor.library.path";
		public const string JavaIoTmpDir = "java.io.tmpdir";
		
		static string _daltedorLibPath;
		static string _javaIoTmpDir;
		
		[STAThread]
		public static void Main(string[] args)
		{
			preParseArgs(args);

			java.lang.System.setProperty("osgi.frameworkParentClassloader", "current");
			java.lang.System.setProperty("osgi.adaptor", typeof (AssemblyFrameworkAdaptor).AssemblyQualifiedName); 
			
			if (!String.IsNullOrEmpty(_daltedorLibPath)) {
				java.lang.System.setProperty(DaltedorLibPath, _daltedorLibPath);
				// The logging config property must be set before the first Logger.getLogger call,
				// because java.util.logging reads its configuration when its LogManager
				// initializes.
				if (File.Exists(_daltedorLibPath + "/logging.properties")) {
					java.lang.System.setProperty("java.util.logging.config.file", _daltedorLibPath + "/logging.properties");
				}
			}
			
			if (!String.IsNullOrEmpty(_javaIoTmpDir)) {
				java.lang.System.setProperty(JavaIoTmpDir, _javaIoTmpDir);
			}

			java.util.logging.Logger.getLogger("").addHandler(new AdapterToLog4Net());

			java.lang.System.setProperty("osgi.hook.configurators.include", typeof (AssemblyClassLoadingHook).FullName);
			FrameworkProperties.setProperty("osgi.noShutdown", "true");
			
			try {
				org.eclipse.equinox.launcher.Main.main(args);
			} catch (Exception ex) {
				java.util.logging.Logger lgr = java.util.logging.Logger.getLogger("com.daltedor.eclipse.loader");
				lgr.log(java.util.logging.Level.SEVERE, "Exception caught while running eclipse main.", ex);
			}
		}
		
		private static void preParseArgs(string[] args)
		{
			// A flag given as the last argument has no value and is ignored here. The flags
			// are still passed on unchanged to the launcher.
			for (int ix = 0; ix + 1 < args.Length; ++ix) {
				if (args[ix] == String.Format("-{0}", DaltedorLibPath)) {
					_daltedorLibPath = args[ix+1];
				} else if (args[ix] == String.Format("-{0}", JavaIoTmpDir)) {
					_javaIoTmpDir = args[ix+1];
				}
			}
		}
	}
}
