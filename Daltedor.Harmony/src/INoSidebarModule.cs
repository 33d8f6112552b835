namespace Daltedor.Harmony
{
    /// <summary>
    /// Marks a module that brings no sidebar of its own; the add-in then does not take its short
    /// name as the add-in's name.
    /// </summary>
    public interface INoSidebarModule
    {
    }
}
