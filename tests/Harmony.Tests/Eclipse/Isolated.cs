// An application domain of its own for a test that starts the sidebar engine: the launcher keeps its state in statics
// and Java system properties for the life of the process.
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
    }
}
