using System;

namespace Daltedor.Harmony.Utils
{
    /// <summary>
    /// Flags: All is Mark|Delete = 1|4 = 5 and does not include MarkParent (2). Test with HasFlag
    /// or masks, not equality.
    /// </summary>
    [Flags]
    public enum  ProcessItemAction
    {
        None = 0,
        Mark = 1,
        MarkParent = 2,
        Delete = 4,
        All = Mark | Delete,
        /// <summary>
        /// The action used when none could be read: mark the saved items.
        /// </summary>
        SaveToObvaro = Mark
    }
}
