namespace com.daltedor.obvaro.bridge
{
    public interface IOutlookFoldersBridge
    {
        IFolder[] getFolders();
    	/// <summary>
    	/// Compare entry ids through this method rather than with string equality.
    	/// </summary>
    	bool compareEntryIds(string id1, string id2);

    }//end of IOutlookFoldersBridge
}//end of namespace com.daltedor.obvaro.bridge
