// Stand-in for Microsoft.Office.Core.ICustomTaskPaneConsumer (the Office shared object model; Office is the host program).
namespace Microsoft.Office.Core
{
    public interface ICustomTaskPaneConsumer
    {
        void CTPFactoryAvailable(ICTPFactory CTPFactoryInst);
    }
}
