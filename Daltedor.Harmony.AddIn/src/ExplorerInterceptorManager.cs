/*
 * Keeps one ExplorerInterceptor for each Outlook Explorer on top of InterceptorManagerBase, builds
 * each one through CreateInterceptor and restores its state once it has been added. It holds the
 * inspector manager it is given, so that an explorer shutdown can be vetoed in a fixed order:
 * first the inspector manager, then ExplorerShutdown, then each add-in module. It can also find
 * the explorer whose inline response item belongs to a given inspector.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using log4net;
using Daltedor.Harmony.AddIn.Conversion;
using Daltedor.Harmony.AddIn.Utils;
using Daltedor.Native;
using Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;
using Timer = System.Windows.Forms.Timer;

namespace Daltedor.Harmony.AddIn
{
    internal partial class ExplorerInterceptorManager : InterceptorManagerBase<ExplorerInterceptor, Explorer>
    {
        #region Fields

        private readonly InspectorInterceptorManager _inspectorsManager;
        private static readonly ILog Log = LogManager.GetLogger( MethodInfo.GetCurrentMethod().DeclaringType );

        #endregion

        #region Construction

        public ExplorerInterceptorManager( HarmonyAddIn addIn, InspectorInterceptorManager inspectorsManager )
            : base( addIn )
        {
            Log.Debug( "Creating ExplorerInterceptorManager" );
            _inspectorsManager = inspectorsManager;
            // The inspector manager is assigned before Init runs, so Init and anything it starts
            // can already reach it.
            Init();
        }

        #endregion

        #region Properties
        public InspectorInterceptorManager InspectorsManager
        {
            get
            {
                return _inspectorsManager;
            }
        }

        public ExplorerInterceptor GetInterceptor( Explorer exp )
        {
            return FindInterceptor( exp );
        }

        public ExplorerInterceptor GetExplorerForActiveInlineResponse( Inspector inspector )
        {
            // Returns the first interceptor whose inline response, wrapped as an OutlookItem,
            // reports this same inspector object, or null when none does. The inspector is
            // compared with ==, which is a reference comparison on the interface.
            return Interceptors.FirstOrDefault(
                e =>
                    {
                        using ( var item = e.InlineResponseItem.RefDisposer() )
                        {
                            // Create can return null, and that counts as no match. The finally
                            // block disposes the wrapper even when the comparison throws.
                            var outlookItem = OutlookItem.Create( item.Item, AddIn );
                            try
                            {
                                return outlookItem != null && outlookItem.Inspector == inspector;
                            }
                            finally
                            {
                                if ( outlookItem != null )
                                    outlookItem.Dispose();
                            }
                        }
                    } );
        }

        #endregion

        #region Event Handlers

        protected override void OnInterceptorShutdown( ExplorerInterceptor explorerInterceptor, CancelEventArgs args )
        {
            Log.Debug( "Handeling interceptor shutdown" );
            // Each stage can veto by setting args.Cancel, and a veto stops all later stages.
            // Modules are asked only when both the inspector manager and the explorer let the
            // shutdown go ahead.
            if ( _inspectorsManager != null )
            {
                _inspectorsManager.ExplorerShutdown( explorerInterceptor, args );

                if ( args.Cancel )
                {
                    Log.Debug( "Cancelling shutdown from the inspectors manager" );
                    return;
                }
            }

            ExplorerShutdown( explorerInterceptor, args );

            if ( args.Cancel )
                Log.Debug( "Cancelling shutdown from the explorer" );
            else
                foreach ( IModule mod in AddIn.Modules )
                {
                    // Modules are asked in AddIn.Modules order. The first one that cancels ends
                    // the loop, so later modules never see this shutdown.
                    mod.BeforeShutdown( args );
                    if ( args.Cancel )
                    {
                        Log.DebugFormat( "Cancelling shutdown from the module '{0}'", mod.Name );
                        break;
                    }
                }
        }

        #endregion

        #region Overrides

        protected override ExplorerInterceptor CreateInterceptor( HarmonyAddIn addin, Explorer intercepted, bool mode )
        {
            return new ExplorerInterceptor( addin, intercepted, this );
        }

        protected override void OnInterceptorAdded( ExplorerInterceptor interceptor )
        {
            Log.Debug( "Handeling interceptor added" );
            // The base handling runs first, and only then is the interceptor's saved state
            // restored with RestoreState(true).
            base.OnInterceptorAdded( interceptor );
            interceptor.RestoreState( true );
        }

        #endregion
    }

}
