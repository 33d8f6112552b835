/*
 * Creates a managed object by assembly and type name and aggregates it into a COM outer object
 * supplied by the caller. The static constructor registers a log4net resolver before it creates
 * the logger. CreateAggregatedInstance gets the outer IUnknown, builds the inner object, passes
 * its pointer back through SetInnerPointer, and then releases the references it took.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using log4net;
using Daltedor.Harmony.Config;

namespace Daltedor.ManagedAggregator
{
    [Guid("142A261B-1550-4849-B109-715AA4629A14")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    internal interface IManagedAggregator
    {
        void CreateAggregatedInstance(string assemblyName, string typeName, IComAggregator outerObject);
    }

    [Guid("7B70C487-B741-4973-B915-B812A91BDF63")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    internal interface IComAggregator
    {
        void SetInnerPointer(IntPtr pUnkInner);
    }

    [ProgId("ManagedHelpers.ManagedAggregator")]
    [ClassInterface(ClassInterfaceType.None)]
    internal class ManagedAggregator : IManagedAggregator
    {
        private static readonly ILog Log;

        static ManagedAggregator()
        {
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_Resolve;
            Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
            LogHandler.FixLogFileLocation(null);
        }

        private static Assembly CurrentDomain_Resolve(object sender, ResolveEventArgs args)
        {
            // Any requested log4net version is answered with the log4net assembly referenced here;
            // other names return null, so resolution goes on as usual.
            if (args.Name.StartsWith("log4net, Version="))
                return typeof(ILog).Assembly;
            else
                return null;
        }

        public void CreateAggregatedInstance(string assemblyName, string typeName, IComAggregator outerObject)
        {
            IntPtr outerPointer = IntPtr.Zero;
            IntPtr innerPointer = IntPtr.Zero;

            try
            {
                outerPointer = Marshal.GetIUnknownForObject(outerObject);

                var obj = AppDomain.CurrentDomain.CreateInstanceAndUnwrap(assemblyName, typeName);

                // Makes the outer object the controlling unknown of obj; the returned inner
                // IUnknown is what the outer object is meant to hold.
                innerPointer = Marshal.CreateAggregatedObject(outerPointer, obj);

                outerObject.SetInnerPointer(innerPointer);
            }
            catch (Exception error)
            {
                // Errors are logged and rethrown, so the COM caller gets a failure result.
                Log.Error("CreateAggregatedInstance", error);
                throw;
            }
            finally
            {
                // Each pointer holds a reference taken by the Marshal calls above; a pointer still
                // at zero means that step never ran, so it is not released.
                if (outerPointer != IntPtr.Zero)
                {
                    Marshal.Release(outerPointer);
                }
                if (innerPointer != IntPtr.Zero)
                {
                    Marshal.Release(innerPointer);
                }
                // Drops this side's runtime wrapper for the outer object on both success and
                // failure.
                Marshal.ReleaseComObject(outerObject);
            }
        }
    }
}
