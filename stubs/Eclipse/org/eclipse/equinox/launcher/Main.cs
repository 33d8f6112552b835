// Stand-in for org.eclipse.equinox.launcher.Main (Equinox launcher): starts the platform in this process and runs
// the application. It reads the data-area, application and product options of the command line into system
// properties, adds <configuration>/config.ini entries that are not set yet, launches the OSGi framework and runs
// the application: the org.eclipse.core.runtime.applications extension named by eclipse.application (or by the
// "application" attribute of the eclipse.product extension), else the first one declared. The framework is shut
// down afterwards unless osgi.noShutdown is true.
using System.Collections.Generic;
using org.eclipse.core.@internal.runtime;
using org.eclipse.core.runtime;
using org.eclipse.osgi.framework.@internal.core;

namespace org.eclipse.equinox.launcher
{
    public class Main : java.lang.Object
    {
        private static readonly Dictionary<string, string> Options = new Dictionary<string, string>
        {
            { "-data", "osgi.instance.area" }, { "-user", "osgi.user.area" }, { "-configuration", "osgi.configuration.area" },
            { "-install", "osgi.install.area" }, { "-application", "eclipse.application" }, { "-product", "eclipse.product" },
            { "-nl", "osgi.nl" },
        };

        public static void main(string[] args) => new Main().run(args);

        public virtual object run(string[] args)
        {
            var appArgs = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                string option = args[i].ToLowerInvariant();
                if (Options.TryGetValue(option, out string property) && i + 1 < args.Length) java.lang.System.setProperty(property, args[++i]);
                else if (option == "-consolelog") java.lang.System.setProperty("eclipse.consoleLog", "true");
                else appArgs.Add(args[i]);
            }
            InternalPlatform.setCommandLineArgs(args);
            loadConfigIni();

            Framework framework = Framework.create(args);
            framework.launch();
            try
            {
                return runApplication(appArgs.ToArray());
            }
            finally
            {
                if (!"true".Equals(java.lang.System.getProperty("osgi.noShutdown"))) framework.shutdown();
            }
        }

        private static void loadConfigIni()
        {
            java.io.File ini = new java.io.File(InternalPlatform.toFile(Platform.getConfigurationLocation().getURL()), "config.ini");
            if (!ini.exists()) return;
            var props = new java.util.Properties();
            var input = new java.io.FileInputStream(ini);
            try { props.load(input); } finally { input.close(); }
            for (var names = props.propertyNames(); names.hasMoreElements();)
            {
                string name = (string)names.nextElement();
                if (java.lang.System.getProperty(name) == null) java.lang.System.setProperty(name, props.getProperty(name));
            }
        }

        private static object runApplication(string[] appArgs)
        {
            IExtensionRegistry registry = Platform.getExtensionRegistry();
            string applicationId = java.lang.System.getProperty("eclipse.application");
            string productId = java.lang.System.getProperty("eclipse.product");
            if (applicationId == null && productId != null)
            {
                IExtension product = registry.getExtension(productId);
                foreach (IConfigurationElement element in product?.getConfigurationElements() ?? new IConfigurationElement[0])
                    applicationId = applicationId ?? element.getAttribute("application");
            }
            IExtensionPoint applications = registry.getExtensionPoint("org.eclipse.core.runtime.applications");
            IExtension[] declared = applications?.getExtensions() ?? new IExtension[0];
            IExtension application = applicationId != null ? registry.getExtension(applicationId) : declared.Length > 0 ? declared[0] : null;
            if (application == null)
                throw new java.lang.IllegalStateException("Application \"" + (applicationId ?? "") + "\" could not be found in the registry.");

            foreach (IConfigurationElement element in application.getConfigurationElements())
            {
                foreach (IConfigurationElement run in element.getChildren("run"))
                {
                    object runnable = run.createExecutableExtension("class");
                    if (runnable is IPlatformRunnable platformRunnable) return platformRunnable.run(appArgs);
                    throw new java.lang.IllegalArgumentException("Application class " + run.getAttribute("class") + " is not an IPlatformRunnable.");
                }
            }
            throw new java.lang.IllegalStateException("Application \"" + application.getUniqueIdentifier() + "\" has no <run> element.");
        }
    }
}
