/*
 * A sidebar message operation that answers whether the selection may change. Its run step does the
 * base processing and then replies success with true. It also gives the base class "false" as its
 * default value.
 */
namespace com.daltedor.sharepoint.sidebar.mail.messaging
{
    public class IsSelectionChangeAllowedOperation : com.daltedor.sharepoint.sidebar.messaging.MessageOperation
    {
        
        
        /// <summary>
        /// The sidebar and message go to the base operation with the fixed values 0 and 8,
        /// unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] {
                159, 139, 130, 109})]
        public IsSelectionChangeAllowedOperation(com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, com.daltedor.common.IMessage message) : 
                base(sidebar, message, 0, 8)
        {
        }
        
        [IKVM.Attributes.LineNumberTable(19)]
        protected internal override string getDefaultValue()
        {
            // The default is a textual boolean, because the base class works with string values
            // here.
            return "false";
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws("java.lang.Throwable")]
        [IKVM.Attributes.LineNumberTable(new byte[] {
                159, 136, 66, 135, 106})]
        protected internal override void run()
        {
            base.run();
            // The success reply comes only after base.run() has returned.
            base.replySuccess(true);
        }
    }
}
