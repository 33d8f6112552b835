/*
 * Lifecycle contract for a loaded module: Init receives the IHarmony host, BeforeShutdown gets
 * CancelEventArgs whose Cancel flag the module may set, and Dispose releases it.
 */
using System;
using System.ComponentModel;

namespace Daltedor.Harmony
{
    public interface IModule : IDisposable
    {
        bool Available { get; }
        String ProductName { get; }
        IRegistrationManager RegistrationManager { get; }
        ILicenseManager LicenseManager { get; }
        string ShortName { get; }
        bool HasShortName(String name);
        String Name { get; }
        void BeforeShutdown(CancelEventArgs args);
        void Init(IHarmony harmony);
    }
}
