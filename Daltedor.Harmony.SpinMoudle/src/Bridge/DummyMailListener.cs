/*
 * Buffers contacts passed to onMessage in a list, then SendAllMessages hands them all to another
 * listener in one onMessage call with source 2 and empties the buffer. The source argument of
 * incoming calls is ignored.
 */
using System;
using com.daltedor.obvaro.data;

namespace Daltedor.Harmony.SpinMoudle.Bridge {
    public class DummyMailListener : com.daltedor.obvaro.bridge.IMailListener {

        #region Fields

        readonly System.Collections.Generic.List<IContact> _contacts;

        #endregion

        #region Constructors

        public DummyMailListener() {
            _contacts = new System.Collections.Generic.List<IContact>();
        }

        #endregion

        #region Implementation of IDisposable

        public void dispose() { }

        #endregion

        #region Implementation of IMailListener

        public void onDoneCollecting() {
            
        }

        public void onMessage(int source, params IContact[] contacts) {
            // A null contacts array throws here, leaving the buffer unchanged.
            _contacts.AddRange(contacts);
        }

        #endregion

        #region  Methods

        public void SendAllMessages(com.daltedor.obvaro.bridge.IMailListener targetListener) {
            // ToArray copies before the Clear below, so the target keeps every contact.
            targetListener.onMessage(2, _contacts.ToArray());
            _contacts.Clear();
        }

        #endregion
    }
}
