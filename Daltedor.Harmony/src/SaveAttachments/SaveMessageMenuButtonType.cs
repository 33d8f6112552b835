/*
 * Menu button id strings, each ending in an underscore. Being const, they are copied into the
 * assemblies that use them, which must be rebuilt if a value changes.
 */
namespace Daltedor.Harmony.SaveAttachments
{
    public static class SaveMessageMenuButtonType
    {
        public const string Options = "SaveMessageMenuButton_Options_";
        public const string Recent = "SaveMessageMenuButton_Recent_";
        public const string Graph = "SaveMessageMenuButton_Graph_";
        public const string Separator = "SaveMessageMenuButton_Separator_";
    }
}
