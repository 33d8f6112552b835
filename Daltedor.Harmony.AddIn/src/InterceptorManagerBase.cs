/*
 * Keeps a list of interceptors for Outlook host objects of one kind and manages their lifetime.
 * Subclasses supply CreateInterceptor, which decides what gets wrapped, and
 * SetHostCollectionEvents, which the constructor calls. Init fills the list from the host
 * collection, and new host objects are added only while the add-in allows it. AddInterceptor
 * subscribes the manager to each interceptor's activated, closed, closing and shutdown events, and
 * OnInterceptorClosed unsubscribes them and disposes the interceptor. ExplorerShutdown polls every
 * window with CloseArgs. A pending taxonomy operation delays explorer shutdown until the last
 * interceptor closes, which raises AllInterceptorsClosedEvent. Any cancel clears that pending
 * shutdown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Collections;
using Microsoft.Office.Interop.Outlook;
using log4net;

using com.daltedor.utils;
using Marshal = System.Runtime.InteropServices.Marshal;
using Daltedor.Native;
using Daltedor.Utils;
using System.ComponentModel;
using Microsoft.Office.Interop.Word;
using Application = Microsoft.Office.Interop.Outlook.Application;


namespace Daltedor.Harmony.AddIn
{
    using Log = log4net.ILog;


    /// <summary>
    /// Manages interceptors
    /// </summary>
    internal abstract class InterceptorManagerBase<TInterceptor, TIntercepted> : DisposableBase
        where TInterceptor : class, IInterceptor<TIntercepted>
        where TIntercepted : class
    {
        private static readonly Log Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
       
        /// <summary>
        /// Holds an added COM reference; the setter releases the previous object before adding a
        /// reference to the new one.
        /// </summary>
        private object _parentObject;
        /// <summary>
        /// List of interceptors
        /// </summary>
        protected List<TInterceptor> Interceptors { get; private set; }


        #region AllInterceptorsClosedEvent

        private delegate void AllInterceptorsClosed();
        /// <summary>
        /// ExplorerShutdown subscribes to it when a taxonomy operation is pending; a cancel clears
        /// it; InvokeAllInterceptorsClosedEvent fires it once the list is empty.
        /// </summary>
        private event AllInterceptorsClosed AllInterceptorsClosedEvent;

        #endregion

        #region Public

        /// <summary>
        /// Constructor
        /// </summary>
        protected InterceptorManagerBase(HarmonyAddIn addIn)
        {
            Log.Debug("Creating InterceptorManagerBase");
            Interceptors = new List<TInterceptor>();
            AddIn = addIn;
            // Called from the base constructor, so a derived override runs before the derived
            // constructor body and cannot rely on fields that body assigns.
            SetHostCollectionEvents();
            Log.Debug("done");
        }

        #endregion

        /// <summary>
        /// Initializes the collection of interceptors
        /// </summary>
        protected void Init()
        {
            // No host collection set means there is nothing to enumerate.
            if (OutlookHostCollection == null)
                return;

            // Each enumerated host object is released after AddInterceptor returns, and mode false
            // marks these as pre-existing windows.
            foreach (TIntercepted inspector in (IEnumerable)OutlookHostCollection)
                using (new RefDisposer(inspector))
                    AddInterceptor(inspector, false);
        }
        /// <summary>
        /// Callback to a new Interceptor event
        /// </summary>
        /// <param name="intercepted">returned interceptor</param>
        protected void OutlookHostCollection_NewIntercepted(TIntercepted intercepted)
        {
            // The event's reference is released when this block exits, whether or not an
            // interceptor was added.
            using (new RefDisposer(intercepted))
            {
                Log.DebugFormat("OutlookHostCollection_NewIntercepted {0:X} will create {1}", intercepted.GetHashCode(), AddIn.NewInterceptorEnabled);
                // While NewInterceptorEnabled is false, new host objects are never tracked and get
                // no interceptor later either.
                if (AddIn.NewInterceptorEnabled)
                {
                    AddInterceptor(intercepted, false);
                }
            }
        }

        #region properties
        /// <summary>
        /// HarmonyAddIn instance
        /// </summary>
        protected HarmonyAddIn AddIn { get; private set; }
        /// <summary>
        /// OutlookHostCollection
        /// </summary>
        protected object OutlookHostCollection { get; set; }
        #endregion

        #region event handlers
        /// <summary>
        /// Forwards to OnInterceptorShutdown, which does nothing unless a subclass overrides it.
        /// </summary>
        public void Interceptor_Shutdown(object sender, ExplorerShutdown e)
        {
            OnInterceptorShutdown((ExplorerInterceptor)sender, e);
        }

        

        public void ExplorerShutdown(ExplorerInterceptor explorerInterceptor, CancelEventArgs args)
        {
            Log.Debug("ExplorerShutdown");
            // Iterates a copy because the fired events can close interceptors and remove them from
            // Interceptors during the loop.
            var list = new List<TInterceptor>(Interceptors);
            // Each window gets its own CloseArgs; a pending taxonomy operation from any window is
            // remembered across the loop.
            bool inTaxonomy = false;
            foreach (var interceptor in list)
            {
                // Skips interceptors that an earlier iteration's events already removed from the
                // list.
                if (FindInterceptor(interceptor.Intercepted) == null) {
                    continue;
                }

                var closeArgs = new CloseArgs();
                interceptor.FireEvent(closeArgs);

                // A taxonomy request takes precedence over Cancel for that window: the explorer
                // stays open and polling continues.
                if (closeArgs.InTaxonomy)
                {
                    inTaxonomy = true;
                    args.Cancel = true;
                }
                else {
                    
                    // A plain cancel ends polling at once and drops any pending all-closed
                    // callback. For example, window A in taxonomy and window B cancelling returns
                    // with Cancel set and no later explorer shutdown.
                    if (closeArgs.Cancel)
                    {
                        args.Cancel = true;
                        AllInterceptorsClosedEvent = null;
                        return;
                    }
                }
            }


            //if there is Taxonomy operation request, we would like to close the explorer when we are done
            if (inTaxonomy)
            {
                args.Cancel = true;
                // Once the last interceptor closes, InvokeAllInterceptorsClosedEvent calls
                // ShutdownExplorer, so the explorer closes after the taxonomy work.
                AllInterceptorsClosedEvent += explorerInterceptor.ShutdownExplorer;
            }
        }

        #endregion

        #region IOutlookWindow[]

        public IOutlookWindow[] OutlookWindows
        {
            // Returns a snapshot array, so later additions or removals do not change it.
            get { return Interceptors.ToArray(); }
        }
        #endregion


        #region FindInterceptor
        /// <summary>
        /// Looks for an interceptor with specified inspector
        /// </summary>
        /// <param name="inspector">inspector to search for</param>
        /// <returns>interceptor of the specified inspector</returns>
        public TInterceptor FindInterceptor(TIntercepted inspector)
        {
            // object.Equals handles null on either side; the first match wins, or null if there is
            // none.
            return Interceptors.Find(i=>object.Equals(i.Intercepted, inspector));
        }


        /// <summary>
        /// Looks for an interceptor whose intercepted object matches the predicate
        /// </summary>
        /// <param name="predicate">condition the intercepted object must meet</param>
        /// <returns>interceptor of the matching intercepted object</returns>
        public TInterceptor FindInterceptor(Predicate<TIntercepted> predicate)
        {
            return Interceptors.Find(i => predicate(i.Intercepted));
        }

        public TInterceptor GetInterceptor(IntPtr handle)
        {
            // Matches by top-level window handle; the result is null when no tracked window has
            // it.
            return Interceptors.Find(i => i.TopLevelWindow == handle);
        }

        #endregion

        protected void InvokeAllInterceptorsClosedEvent()
        {
            // Fires only when no interceptors remain; the handler is detached before being
            // invoked, so each subscription runs at most once.
            if (Interceptors.Count > 0) return;
            var ev = AllInterceptorsClosedEvent;
            AllInterceptorsClosedEvent = null;
            if (ev == null) return;
            ev();
        }

        /// <summary>
        /// Interception is done. Here we change or intercept the app. 
        /// </summary>
        protected virtual TInterceptor AddInterceptor(TIntercepted intercepted, bool mode)
        {
            // A null result means the subclass rejected the object: nothing is added or
            // subscribed, and null is returned.
            TInterceptor interceptor = CreateInterceptor(AddIn, intercepted, mode);

            if (interceptor != null)
            {
                Log.DebugFormat("Add Interceptor to Manager: {0:X}", (int)interceptor.TopLevelWindow);

                // Added before OnInterceptorAdded runs, so overrides already see the new
                // interceptor in Interceptors.
                Interceptors.Add(interceptor);

                interceptor.Activated += Interceptor_Activated;
                interceptor.Closed += Interceptor_Closed;
                interceptor.AddHandler<CloseArgs>(Interceptor_Closing);
                interceptor.AddHandler<ExplorerShutdown>(Interceptor_Shutdown);
                OnInterceptorAdded(interceptor);
             }

            return interceptor;
        }

        /// <summary>
        /// Override this function to run code after a new interceptor is created
        /// </summary>
        /// <param name="interceptor">the new interceptor</param>
        protected virtual void OnInterceptorAdded(TInterceptor interceptor)
        {
            // Announces the new window to the add-in through a WindowCreatedArgs event.
            AddIn.FireEvent(new WindowCreatedArgs(interceptor));
        }

       
        public object ParentObject
        {
            get { return _parentObject; }
            set
            {
                ComUtils.RefRelease(_parentObject);
                _parentObject=  ComUtils.RefAdd(value);
            }
        }


        /// <summary>
        /// Override this function to react to the removal of an interceptor
        /// </summary>
        /// <param name="interceptor">interceptor being removed</param>
        protected virtual void OnInterceptorClosed(TInterceptor interceptor)
        {
            Log.DebugFormat("Manager closed {0:X} ", (int)interceptor.TopLevelWindow);
            Log.DebugFormat("before removing interceptor {0:X} count = {1}", interceptor.GetHashCode(), Interceptors.Count);
            // Removes, unsubscribes and then disposes the interceptor, exactly undoing
            // AddInterceptor; callers must not use it afterwards.
            Interceptors.Remove(interceptor);
            Log.DebugFormat("after removing interceptor {0:X} count = {1}", interceptor.GetHashCode(), Interceptors.Count);
            interceptor.Activated -= Interceptor_Activated;
            interceptor.Closed -= Interceptor_Closed;
            interceptor.RemoveHandler<CloseArgs>(Interceptor_Closing);
            interceptor.RemoveHandler<ExplorerShutdown>(Interceptor_Shutdown);
            interceptor.Dispose();
        }


        /// <summary>
        /// Are the window able to close?
        /// </summary>
        protected virtual void OnInterceptorClosing(TInterceptor interceptor, CloseArgs closeArgs)
        {

            Log.DebugFormat("Manager closing {0:X} ", (int)interceptor.TopLevelWindow);
            // The interceptor's own OnClosing decides Cancel; a cancelled close also drops any
            // pending explorer shutdown.
            interceptor.OnClosing(closeArgs);
            if (closeArgs.Cancel)
            {
                AllInterceptorsClosedEvent = null;
            }
        }

        /// <summary>
        /// Actions the interceptor should take when is activated
        /// </summary>
        /// <param name="interceptor">interceptor that was activated</param>
        protected virtual void OnInterceptorActivated(TInterceptor interceptor, EventArgs evtArgs)
        {
            Log.DebugFormat("{0:X} is activated", (int)interceptor.TopLevelWindow);
            interceptor.OnActivated(evtArgs);
        }

        private void Interceptor_Activated(object sender, EventArgs e)
        {
            OnInterceptorActivated((TInterceptor)sender, e);
        }
        private void Interceptor_Closed(object sender, EventArgs e)
        {
            OnInterceptorClosed((TInterceptor)sender);
        }

        private void Interceptor_Closing(object sender, CloseArgs e)
        {
            OnInterceptorClosing((TInterceptor)sender, e);
        }

        protected virtual void OnInterceptorShutdown(ExplorerInterceptor explorerInterceptor, CancelEventArgs args)
        {
        }

        protected override void DisposeManaged()
        {
            // Iterates a copy because OnInterceptorClosed removes each entry from Interceptors.
            foreach (TInterceptor interceptor in Interceptors.ToArray())
                OnInterceptorClosed(interceptor);
            // Releases the COM references held for the parent object and the host collection after
            // every interceptor is closed.
            ComUtils.RefRelease(ParentObject);
            ComUtils.RefRelease(OutlookHostCollection);
            OutlookHostCollection = null;

            base.DisposeManaged();
        }

        /// <summary>
        /// Returns null to reject an intercepted object, which AddInterceptor then ignores.
        /// </summary>
        protected abstract TInterceptor CreateInterceptor(HarmonyAddIn addin, TIntercepted intercepted, bool mode);
       
        protected abstract void SetHostCollectionEvents();
        
    }
}
