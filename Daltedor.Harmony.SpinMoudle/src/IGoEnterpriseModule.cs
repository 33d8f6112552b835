namespace Daltedor.Harmony.SpinMoudle
{
    /// <summary>
    /// The SharePoint module as the add-in sees it: a module that reports its availability before
    /// and after the engine has initialized.
    /// </summary>
    public interface IGoEnterpriseModule : IModuleEx
    {
    }
}
