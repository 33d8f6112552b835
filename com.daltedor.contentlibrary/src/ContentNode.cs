/*
 * Base contract for content-tree nodes: identity, URLs and metadata, links up to parent, library
 * and site, and visitor dispatch through accept.
 */
using System;

namespace com.daltedor.contentlibrary {

public interface ContentNode : com.daltedor.utils.IPropertiesBase {
    
    String getName();
   
    String getPath();

    String getId();

    String getUrl();

    String getAccessUrl();

    com.daltedor.contentlibrary.metadata.MetadataItem getMetadata();

    ContentNode getParent();

    ContentLibrary getLibrary();

    ContentSite getSite();



    void accept(com.daltedor.contentlibrary.visitors.ContentNodeVisitor visitor);

}
}
