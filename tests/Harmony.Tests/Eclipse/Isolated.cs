// Runs a test's body in an application domain of its own: the launcher and NLS keep their state in statics and Java
// system properties for the life of the process, and the engine tests start the sidebar engine in this one.
using System;
using System.IO;

namespace Harmony.Tests.Eclipse
{
    internal static class Isolated
    {
        // A domain that loads from the tests' folder with their configuration (the runner may run them in its own).
        internal static AppDomain Create(string name)
        {
            string tests = typeof(Isolated).Assembly.Location;
            var setup = new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(tests), ConfigurationFile = tests + ".config" };
            return AppDomain.CreateDomain(name, null, setup);
        }

        // The body reads the argument with AppDomain.CurrentDomain.GetData("argument") and hands its result back
        // with SetData("result", ...).
        internal static object Run(CrossAppDomainDelegate body, string argument = null)
        {
            AppDomain domain = Create("isolated");
            try
            {
                domain.SetData("argument", argument);
                domain.DoCallBack(body);
                return domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }
}
