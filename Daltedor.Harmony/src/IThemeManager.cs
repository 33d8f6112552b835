using System;

namespace Daltedor.Harmony
{
    /// <summary>
    /// Listeners to ThemeChanged should read Theme again. Dispose should detach them.
    /// </summary>
    public interface IThemeManager : IDisposable
    {
        /// <summary>
        /// name of the current theme
        /// </summary>
        String Theme { get; }

        event EventHandler ThemeChanged;
    }
}
