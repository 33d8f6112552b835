namespace Daltedor.Harmony
{
    public interface INoSidebarModule
    {
    }
}
