using System;
using log4net;
using Daltedor.Utils;
using com.daltedor.configurations;
using com.daltedor.utils;

namespace Daltedor.Harmony.AddIn
{
    /// <summary>
    /// Default listener to handle Titus integration
    /// </summary>
    class TitusIntegrationListener : OnSendEventListener
    {

        /// <summary>
        /// Mark in the <code>IOutlookItem</code> which denotes processing status of Information Protection functionality.<br />
        /// Looks like if Titus code triggered sending of message then <code>OnSend</code> is not fired. <br />
        /// Then we have to remove the mark. 
        /// Why: if <code>OnSend</code> was not called then Outlook keeps the item in DirtyItems collection. 
        /// One effect: when Outlook shuts down it asks user whether these messages should be saved in Drafts folder.
        /// Possible solution: call the item's <code>Save</code>.
        /// But this doesn't look like a univeral solution because the fact the messages are not handled by Harmony 
        /// means the Harmony was unable to distinguish the moment when user was finished to compose the email
        /// So instead the sign the message has already been processed is reset.
        /// </summary>
        private const string MarkedByTitus = "http://schemas.microsoft.com/mapi/string/{a94e2d1d-bd8c-4945-b94e-ed6e225de3cf}/MarkedByTitus";

        /// <summary>
        /// Set when a send is intercepted and cleared at the end of every OnEnd. While it is false,
        /// a send counts as a user send.
        /// </summary>
        private bool _isTracking;

        /// <summary>
        /// Logs the event
        /// </summary>
        /// <param name="item"></param>
        public void OnStart(IOutlookItem item)
        {
            // When the item carries no mark, the configured simulated value is used instead, so
            // the log still shows a value.
            string contextValue = item.GetProperty(MarkedByTitus) ?? 
                EmailConfiguration2.TitusSimulatedValue.getValue();
            if (_isTracking)
                Log.DebugFormat("Item '{0}'. Titus value upon programmatic send is '{1}'.", item.Subject, contextValue);
            else
                Log.DebugFormat("Item '{0}'. Titus value upon user send is '{1}'.", item.Subject, contextValue);
        }

        /// <summary>
        /// Use the approach described in the remarks for the <code>MarkedByTitus</code>.
        /// </summary>
        /// <param name="item"></param>
        public void OnSendIntercepted(IOutlookItem item)
        {
            Log.DebugFormat("Item '{0}'. Send is intercepted.", item.Subject);
            _isTracking = true;
        }

        /// <summary>
        /// Logs the event.
        /// Checks whether the program is in tracking mode.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="isCanceled"></param>
        public void OnEnd(IOutlookItem item, bool isCanceled)
        {
            string markedValue = item.GetProperty(MarkedByTitus) ?? 
                EmailConfiguration2.TitusSimulatedValue.getValue();
            // Any outcome other than skip, on a send that was not cancelled, is stored as allow.
            // For example, a missing mark becomes "allow".
            if (!HasState(MarkedState.skip, markedValue) && !isCanceled)
                markedValue = SetMarkedValue(item, MarkedState.allow);
            else if ((isCanceled || !_isTracking) && markedValue.NotEmpty())
            {
                RemoveMarkedValue(item);
                markedValue = null;
            }
            Log.DebugFormat(
                "Item '{0}'. Handling is done. Titus Value is '{1}'.", 
                item.Subject, 
                markedValue);
            // Cleared on every path, so the tracking state never carries over to the next item.
            _isTracking = false;
        }

        enum MarkedState { allow, skip };

        /// <summary>
        /// The check ignores case, so a stored "SKIP" also matches.
        /// </summary>
        private bool HasState(MarkedState state, string markedValue)
        {
            return state.ToString().Equals(markedValue, StringComparison.OrdinalIgnoreCase);
        }

        private static string SetMarkedValue(IOutlookItem item, MarkedState state)
        {
            string value = state.ToString();
            item.SetProperty(MarkedByTitus, value);
            Log.DebugFormat("iIem '{0}'. Setting Titus value to '{1}'.", item.Subject, value);
            return value;
        }

        private static void RemoveMarkedValue(IOutlookItem item)
        {
            Log.DebugFormat("Item '{0}'. Removing Titus value.", item.Subject);
            // Removal only runs when the property is present.
            if (item.GetProperty(MarkedByTitus) != null)
                item.RemoveProperty(MarkedByTitus);
        }

        private static readonly ILog Log = LogManager.GetLogger(typeof(TitusIntegrationListener));

    } // class TitusIntegrationListener
} // namespace Daltedor.Harmony.AddIn
