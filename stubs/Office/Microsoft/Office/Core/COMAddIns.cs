// Stand-in for Microsoft.Office.Core.COMAddIns (the Office shared object model; Office is the host program).
using System.Collections;
using System.Collections.Generic;
using Extensibility;

namespace Microsoft.Office.Core
{
    public interface COMAddIns : IEnumerable
    {
    }

    public class COMAddInsClass : COMAddIns
    {
        private readonly List<COMAddInClass> _list = new List<COMAddInClass>();

        public IEnumerator GetEnumerator() => _list.ToArray().GetEnumerator();

        internal COMAddInClass Register(object host, object addIn, string progId, string guid)
        {
            var entry = new COMAddInClass(host, addIn, progId, guid);
            _list.Add(entry);
            return entry;
        }

        internal void DisconnectAll(ext_DisconnectMode mode)
        {
            foreach (var a in _list) a.Disconnect(mode);
        }
    }
}
