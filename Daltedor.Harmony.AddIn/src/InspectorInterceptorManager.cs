/*
 * Tracks Outlook inspector windows that show mail, appointment or meeting items, building on the
 * generic interceptor manager. Interceptors are created either through GetInterceptor, which adds
 * one on demand, or through the base class's add path, and CreateInterceptor rejects every other
 * item type. When an interceptor is added, the sidebar is opened only while the count of
 * initialized sidebars is below a configured maximum. Close requests for two command ids are
 * cancelled when the window's interceptor refuses to close. Window moves and keyboard, mouse or
 * CBT hook callbacks all call ResetClose to clear the close state again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using log4net;
using Daltedor.Native;
using Daltedor.Utils;
using Microsoft.Office.Interop.Outlook;
using Marshal = System.Runtime.InteropServices.Marshal;
using com.daltedor.configurations;

namespace Daltedor.Harmony.AddIn
{
    using Log = log4net.ILog;

    internal partial class InspectorInterceptorManager: InterceptorManagerBase<InspectorInterceptor, Inspector>
    {
        private static readonly Log Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        private readonly ApplicationEvents_11_ItemSendEventHandler _onSendHandler;
        private readonly TaxonomyHelper _taxonomyHelper ;

        /// <summary>
        /// The number of open sidebars
        /// </summary>
        private int NumberOfOpenSidebars
        {
            get
            {
                // Counts only interceptors whose sidebar is initialized, not every tracked window;
                // OnInterceptorAdded compares this count with the configured maximum.
                return Interceptors.Count(i => i.SidebarInitialized);
            }
        }

        /// <summary>
        /// Returns the tracked interceptor, or adds one with mode true; the result is null when the
        /// inspector is null or its item is not a mail, appointment or meeting item.
        /// </summary>
        public InspectorInterceptor GetInterceptor(Inspector inspector)
        {
           
            InspectorInterceptor interceptor = FindInterceptor(inspector);
            return interceptor ?? AddInterceptor(inspector, true);
        }

        /// <summary>
        /// Only these two command ids are checked against the window's close state; any other
        /// command returns false, so it is not cancelled.
        /// </summary>
        public bool IfCancelCommand(int handle, int command)
        {
            switch (command)
            {
                case 66686:
                case 66687:
                    return IfCancel(handle);
            }

            return false;
        }

        public void InspectorMoved(int hwnd)
        {
            // The handle may belong to a child window, so it is first resolved to its top-level
            // window, because interceptors are matched by TopLevelWindow.
            IntPtr topLevel = Win32Utils.GetTopLevel(new IntPtr(hwnd));
            InspectorInterceptor interceptor = GetInterceptor(topLevel);

            // Moves of windows that no interceptor tracks are ignored.
            if (interceptor == null)
                return;
            Log.DebugFormat("MOVED: {0:X}", hwnd);
            interceptor.ResetClose();
        }

        /// <summary>
        /// Stops the same inspector from being tracked twice: a known inspector has its interceptor
        /// reused and the add-in invalidated, instead of getting a second list entry.
        /// </summary>
        protected override InspectorInterceptor AddInterceptor(Inspector inspector, bool mode)
        {
            if (inspector == null)
                return null;

            Log.DebugFormat("InspectorInterceptor:AddInterceptor {0} count of collection is: {1}", inspector.GetHashCode(), Interceptors.Count);
            
            InspectorInterceptor interceptor = FindInterceptor(inspector);
            if (interceptor != null)
            {
                Log.Debug("InspectorInterceptor:AddInterceptor reusing");
                interceptor.Reuse();
                AddIn.Invalidate();
            }
            else
            {

                // May still be null when CreateInterceptor rejects the item type.
                interceptor = base.AddInterceptor(inspector, mode);
                Log.DebugFormat("InspectorInterceptor:AddInterceptor newinspector = {0}", interceptor != null ? (object)interceptor.GetHashCode() : "null");
            }
                

            return interceptor;
        }

        protected override InspectorInterceptor CreateInterceptor(HarmonyAddIn addin, Inspector inspector, bool mode)
        {

            // CurrentItem is a COM object; RefDisposer releases it when the using block ends, also
            // on the early return inside it.
            object oItem = ((_Inspector)inspector).CurrentItem;
            using (new RefDisposer(oItem))
            {
                if (oItem is MailItem || oItem is AppointmentItem || oItem is MeetingItem)
                    return new InspectorInterceptor(addin, inspector, this, mode);
            }
            return null;


        }

        protected override void OnInterceptorAdded(InspectorInterceptor interceptor)
        {
            base.OnInterceptorAdded(interceptor);
            // For example, with a configured maximum of 3 and two sidebars initialized, 2 < 3
            // gives true; with three initialized, it gives false and the state is restored without
            // opening the sidebar.
            bool openSidebar = NumberOfOpenSidebars < SidebarConfiguration.MaxRecommendedSidebars.getInt();
            interceptor.RestoreState(openSidebar);
            interceptor.SetParentItem();
            interceptor.Harmony.Invalidate();
        }

        protected override void OnInterceptorClosed(InspectorInterceptor interceptor)
        {
            Log.DebugFormat("OnInterceptorClosed collection count = {0}", Interceptors.Count);
            // The base removes, unhooks and disposes the interceptor first, so the all-closed
            // event that follows sees the updated count and fires only if the list is now empty.
            base.OnInterceptorClosed(interceptor);
            InvokeAllInterceptorsClosedEvent();
        }

        private bool IfCancel(int hwnd)
        {
            InspectorInterceptor interceptor = GetInterceptor(Win32Utils.GetTopLevel(new IntPtr(hwnd)));

            // True means cancel: the window is tracked and its interceptor reports it cannot
            // close; untracked windows are never cancelled.
            return interceptor != null && !interceptor.CanClose();
        }

        /// <summary>
        /// Runs on every hooked input event and resets the close state of every tracked
        /// interceptor, not just the one with focus.
        /// </summary>
        private void UserInput()
        {
            foreach (InspectorInterceptor interceptor in Interceptors)
            {
                interceptor.ResetClose();
            }
        }

        #region TaxonomyHelper

        /// <summary>
        /// Installs keyboard, mouse and CBT hooks that all route to the manager's UserInput;
        /// Dispose releases every hook, and the finalizer calls Dispose if it was not called
        /// explicitly.
        /// </summary>
        private class TaxonomyHelper : IDisposable
        {
            readonly InspectorInterceptorManager _manager;
            readonly List<WindowsHook> _hooks = new List<WindowsHook>();
            public TaxonomyHelper(InspectorInterceptorManager manager)
            {
                Log.Debug("Creating TaxonomyHelper");
                _manager = manager;
                _hooks.Add(new WindowsHook(Win32.HookType.WH_KEYBOARD, userInput));
                _hooks.Add(new WindowsHook(Win32.HookType.WH_MOUSE, userInput));
                _hooks.Add(new WindowsHook(Win32.HookType.WH_CBT, userInput));
            }

            public void Dispose()
            {
                foreach (var hook in _hooks)
                {
                    hook.Dispose();
                }
            }

            //Every time the user is inputting - we reset the close state of the interceptors
            private void userInput(IntPtr hookId, int nCode, IntPtr wParam, IntPtr lParam)
            {
                _manager.UserInput();
            }

            ~TaxonomyHelper()
            {
                Dispose();
            }
        }

        #endregion
    }
}
