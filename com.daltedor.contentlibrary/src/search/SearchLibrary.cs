/*
 * Base for library search results. It wraps the library in a LibraryProxy so library calls still
 * forward, leaves the result details to subclasses, exposes the wrapped node and is visited as a
 * search library.
 */
using System;

namespace com.daltedor.contentlibrary.search {

using LibraryProxy = com.daltedor.contentlibrary.proxy.LibraryProxy;
using ContentNodeVisitor = com.daltedor.contentlibrary.visitors.ContentNodeVisitor;

public abstract class SearchLibrary : LibraryProxy , SearchNode {

    protected SearchLibrary(ContentLibrary lib) : base(lib) { }

    public abstract String getDescription();
    public abstract String getHitHighlightedSummary();
    public abstract double getRank();
    public abstract String getQueryUrl();

    public override void accept(ContentNodeVisitor visitor) {
        visitor.visitSearchLibrary(this);
    }

    public ContentNode getUnderlyingNode() {
        return getRealNode();
    }
}
}
