namespace com.daltedor.obvaro.bridge
{
    public interface IAdvancedInfoTip
    {
        /// <summary>
        /// The strings after callback arrive as a params array, which may be empty.
        /// </summary>
        void handle(BridgeVoidCallback callback, params string[] args);

    }//end of IAdvancedInfoTip
}//end of namespace com.daltedor.obvaro.bridge
