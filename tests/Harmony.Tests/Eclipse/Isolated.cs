// An application domain of its own for a test that starts the sidebar engine: the launcher keeps its state in statics
// and Java system properties for the life of the process. A program the add-in starts as a process of its own runs in
// one too.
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
            AppDomain domain = AppDomain.CreateDomain(name, null, setup);
            domain.DoCallBack(RegistryHandles.KeepApart);
            return domain;
        }

        // Runs the body in a domain of its own (left loaded: unloading a domain that had windows can take Mono down).
        internal static void Run(string name, CrossAppDomainDelegate body)
        {
            Create(name).DoCallBack(new Guarded(body).Call);
        }

        // xunit's failures do not cross domains: they come back as their text.
        [Serializable]
        internal sealed class Guarded
        {
            private readonly CrossAppDomainDelegate _body;
            internal Guarded(CrossAppDomainDelegate body) { _body = body; }

            public void Call()
            {
                try { _body(); }
                catch (Exception e) { throw new Exception(e.ToString()); }
            }
        }
    }
}
