using System;
using com.daltedor.utils.log;

namespace Obvaro.SDK
{
    /// <summary>
    /// The Attribute is used for classes that implement IUploadOperationHandler interface, so that the AD will 
    /// be able to embed this under upload Operation,
    /// </summary>
    /// <example>
    /// [UploadOperation]
    ///   public class TestUploadOpHandler : UploadOperationHandler
    ///   {
    ///     public override void onAfterUpload(IWrappedList items, bool uploadCancelled)
    ///     {
    ///       Function.CallFunction("logMessage","{msg: 'Handled S_OpCompleted', source:'dll'}"); 
    ///     }
    ///   }
    /// </example>
    [AttributeUsage(AttributeTargets.Class)]
    public class UploadOperationAttribute : Attribute
    {
        /// <summary>
        /// Returned by ToString, so this text is how the attribute shows up in logs and debugger
        /// views; it does not affect which classes are discovered.
        /// </summary>
        private static readonly string AttributeName = "harmon.ie upload operation handler";

        public override string ToString()
        {
            return AttributeName;
        }
    }
}
