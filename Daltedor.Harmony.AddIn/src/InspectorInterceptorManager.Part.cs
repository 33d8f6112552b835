using Microsoft.Office.Interop.Outlook;

namespace Daltedor.Harmony.AddIn
{
    internal partial class InspectorInterceptorManager
    {
        public InspectorInterceptorManager(HarmonyAddIn addIn)
            : base(addIn)
        {
            Log.Debug("Creating InspectorInterceptorManager");
            // Sent items go through the on-send interception (replace attachments with links,
            // save the message).
            _onSendHandler = new OnSendInterceptor(addIn).ItemSend;
            ((ApplicationEvents_11_Event)addIn.Application).ItemSend += _onSendHandler;
            _taxonomyHelper = new TaxonomyHelper(this);
            Init();
        }

        protected override void SetHostCollectionEvents()
        {
            var inspectors = AddIn.Application.Inspectors;
            OutlookHostCollection = inspectors;
            inspectors.NewInspector += OutlookHostCollection_NewIntercepted;
        }

        protected override void DisposeManaged()
        {
            ((ApplicationEvents_11_Event)AddIn.Application).ItemSend -= _onSendHandler;
            if (OutlookHostCollection != null)
                ((Inspectors)OutlookHostCollection).NewInspector -= OutlookHostCollection_NewIntercepted;
            _taxonomyHelper.Dispose();
            base.DisposeManaged();
        }
    }
}
