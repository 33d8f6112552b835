/*
 * Records how an operation ended through the OperationEventHandler callbacks: a cancellation sets
 * a flag and an error is stored. The caller reads them afterwards through isCancelled and
 * getError. Both callbacks return true.
 */
using System.Runtime.CompilerServices;
using org.eclipse.core.runtime;

namespace com.daltedor.common
{
    public class BlockingOperationsEventHandler : OperationEventHandler.Adapter
    {
        private System.Exception _error;
        private bool _cancelled;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(5)]
        public BlockingOperationsEventHandler()
        {
        }


        [IKVM.Attributes.LineNumberTable(10)]
        public virtual System.Exception getError()
        {
            return _error;
        }

        [IKVM.Attributes.LineNumberTable(11)]
        public virtual bool isCancelled()
        {
            return _cancelled;
        }

        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 139, 162, 104 })]
        public override bool onCancel(OperationBase op, OperationCanceledException e)
        {
            _cancelled = true;
            return true;
        }

        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 98, 104 })]
        public override bool onError(OperationBase op, System.Exception e)
        {
            // Each call overwrites the field, so only the latest reported error is kept; it stays
            // null if no error arrives.
            _error = e;
            return true;
        }
    }
}
