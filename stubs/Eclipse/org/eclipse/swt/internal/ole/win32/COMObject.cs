// Stand-in for org.eclipse.swt.internal.ole.win32.COMObject (a Java object exposed as a COM object). Without COM,
// its address is a process-local number; OS/COM.VtblCall on that address calls the matching methodN.
using System.Collections.Generic;

namespace org.eclipse.swt.@internal.ole.win32
{
    public class COMObject : java.lang.Object
    {
        private static readonly Dictionary<long, COMObject> objects = new Dictionary<long, COMObject>();
        private static long nextAddress = 0x7F000000;
        private long address;

        public COMObject(int[] argCounts)
        {
            lock (objects)
            {
                address = nextAddress += 16;
                objects[address] = this;
            }
        }

        public virtual long getAddress() => address;

        public virtual void dispose()
        {
            lock (objects) objects.Remove(address);
            address = 0;
        }

        /// <summary>The object at the address, or null.</summary>
        internal static COMObject find(long address)
        {
            COMObject o;
            lock (objects) objects.TryGetValue(address, out o);
            return o;
        }

        internal static int call(int index, long address, params long[] args)
        {
            COMObject o = find(address);
            if (o == null) return COM.E_NOTIMPL;
            return (int)o.invoke(index, args);
        }

        private long invoke(int index, long[] args)
        {
            switch (index)
            {
                case 0: return method0(args); case 1: return method1(args); case 2: return method2(args);
                case 3: return method3(args); case 4: return method4(args); case 5: return method5(args);
                case 6: return method6(args); case 7: return method7(args); case 8: return method8(args);
                case 9: return method9(args); case 10: return method10(args); case 11: return method11(args);
                case 12: return method12(args); case 13: return method13(args); case 14: return method14(args);
                case 15: return method15(args); case 16: return method16(args); case 17: return method17(args);
                case 18: return method18(args); case 19: return method19(args);
                default: return COM.E_NOTIMPL;
            }
        }

        public virtual long method0(long[] args) => COM.E_NOTIMPL;
        public virtual long method1(long[] args) => COM.E_NOTIMPL;
        public virtual long method2(long[] args) => COM.E_NOTIMPL;
        public virtual long method3(long[] args) => COM.E_NOTIMPL;
        public virtual long method4(long[] args) => COM.E_NOTIMPL;
        public virtual long method5(long[] args) => COM.E_NOTIMPL;
        public virtual long method6(long[] args) => COM.E_NOTIMPL;
        public virtual long method7(long[] args) => COM.E_NOTIMPL;
        public virtual long method8(long[] args) => COM.E_NOTIMPL;
        public virtual long method9(long[] args) => COM.E_NOTIMPL;
        public virtual long method10(long[] args) => COM.E_NOTIMPL;
        public virtual long method11(long[] args) => COM.E_NOTIMPL;
        public virtual long method12(long[] args) => COM.E_NOTIMPL;
        public virtual long method13(long[] args) => COM.E_NOTIMPL;
        public virtual long method14(long[] args) => COM.E_NOTIMPL;
        public virtual long method15(long[] args) => COM.E_NOTIMPL;
        public virtual long method16(long[] args) => COM.E_NOTIMPL;
        public virtual long method17(long[] args) => COM.E_NOTIMPL;
        public virtual long method18(long[] args) => COM.E_NOTIMPL;
        public virtual long method19(long[] args) => COM.E_NOTIMPL;
    }
}
