// Runs a test's body in an application domain of its own: the launcher and NLS keep their state in statics and Java
// system properties for the life of the process, and the engine tests start the sidebar engine in this one.
using System;

namespace Harmony.Tests.Eclipse
{
    internal static class Isolated
    {
        // The body reads the argument with AppDomain.CurrentDomain.GetData("argument") and hands its result back
        // with SetData("result", ...).
        internal static object Run(CrossAppDomainDelegate body, string argument = null)
        {
            AppDomain domain = AppDomain.CreateDomain("isolated", null, AppDomain.CurrentDomain.SetupInformation);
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
