/*
 * Result of a change query: continuation token, updated nodes, deleted node IDs and counts.
 */
using System;

namespace com.daltedor.contentlibrary {

public interface ContentChanges  {

    
	
	String getToken();
	
	
    ContentNode[] getUpdatedNodes();

    
    String[] getDeletedNodeIds();

    int getTotalResultsCount();
    
    int getFolderItemCount();
    
    bool isValid();

    bool isFullContent();
    
}
}
