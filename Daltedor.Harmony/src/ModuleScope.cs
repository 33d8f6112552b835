/*
 * Module scope values; File is 0 and so is the default.
 */
namespace Daltedor.Harmony
{
    public enum ModuleScope
    {
        File,
        Machine,
        User,

    }
}
