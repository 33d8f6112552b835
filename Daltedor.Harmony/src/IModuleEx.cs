using System;

namespace Daltedor.Harmony
{
    /// <summary>
    /// Defines the extensions to a feature interface.
    /// </summary>
    public interface IModuleEx : IModule, IDisposable
    {
        /// <summary>
        /// Same meaning of afterInit as IHarmony.IsAvailable.
        /// </summary>
        Boolean IsAvailable(Boolean afterInit);
    }
}
