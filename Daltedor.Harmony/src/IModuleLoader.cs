using System.Collections.Generic;

namespace Daltedor.Harmony
{
    /// <summary>
    /// Defines the contract by which a _Module is loaded from a source.
    /// </summary>
    public interface IModuleLoader
    {
        /// <summary>
        /// Returns modules that have not been initialized. The caller still runs Init on each one.
        /// </summary>
        IEnumerable<IModule> Load(IHarmony harmony);
    }
}
