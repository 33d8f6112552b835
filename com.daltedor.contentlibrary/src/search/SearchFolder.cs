/*
 * Base for folder search results. It wraps the folder in a FolderProxy so folder calls still
 * forward, leaves the result details to subclasses, exposes the wrapped node and is visited as a
 * search folder.
 */
using System;

namespace com.daltedor.contentlibrary.search {
using FolderProxy = com.daltedor.contentlibrary.proxy.FolderProxy;
using ContentNodeVisitor = com.daltedor.contentlibrary.visitors.ContentNodeVisitor;

public abstract class SearchFolder : FolderProxy , SearchNode {

    public SearchFolder(Folder folder) : base(folder) { }

    public abstract String getDescription();
    public abstract String getHitHighlightedSummary();
    public abstract double getRank();
    public abstract String getQueryUrl();
    public ContentNode getUnderlyingNode() {
        return getRealNode();
    }

    public override void accept(ContentNodeVisitor visitor) {
        visitor.visitSearchFolder(this);
    }
}
}
