using System.Runtime.InteropServices;
using System.Windows.Forms;
using log4net;
using Microsoft.Office.Core;
using Daltedor.Harmony.OutlookSidebar;
using Daltedor.Utils;

namespace Daltedor.Harmony.AddIn
{
    class SidebarFactory : DisposableBase, ISidebarFactory
    {
        private HarmonyAddIn _addIn;
        private ICTPFactory _factory;
        private bool _isCOMRegistered;

        public SidebarFactory(HarmonyAddIn addIn, ICTPFactory factory)
        {
            _addIn = addIn;
            _factory = factory;
            // registering AX at run-time to make a proper COM call to init it (it's not enough to ProgID, CLSID must be there too)
            _addIn.Invoke((MethodInvoker)(() =>
            {
                if (!_isCOMRegistered)
                {
                    var regServices = new RegistrationServices();
                    try
                    {
                        regServices.RegisterTypeForComClients(typeof(TaskPaneSidebarAx), RegistrationClassContext.InProcessServer,
                                                              RegistrationConnectionType.MultipleUse);
                        _isCOMRegistered = true;
                    }
                    catch (System.NotImplementedException)
                    {
                        // Runtimes without COM (Mono) cannot register the class; the CTP factory
                        // then has to find the control by its ProgId itself.
                    }
                }
            }));
        }

        public ICTPFactory CTPFactory
        {
            get { return _factory; }
        }

        public ISidebar CreateSidebar(IWidgetHost host)
        {
            return new Sidebar(host, _addIn, _factory);
        }

        /// <summary>
        /// Disposal only drops the references. The COM registration is not revoked.
        /// </summary>
        protected override void DisposeManaged()
        {
            _factory = null;
            _addIn = null;
        }
    }
}
