using Microsoft.Office.Interop.Outlook;

namespace Daltedor.Harmony.AddIn
{
    internal partial class ExplorerInterceptorManager
    {
        protected override void SetHostCollectionEvents()
        {
            var explorers = AddIn.Application.Explorers;
            OutlookHostCollection = explorers;
            explorers.NewExplorer += OutlookHostCollection_NewIntercepted;
        }

        protected override void DisposeManaged()
        {
            if (OutlookHostCollection != null)
                ((Explorers)OutlookHostCollection).NewExplorer -= OutlookHostCollection_NewIntercepted;
            base.DisposeManaged();
        }
    }
}
