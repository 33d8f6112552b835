namespace com.daltedor.contentlibrary {

/// <summary>
/// A site that is the root of a site collection.
/// </summary>
public interface ContentSiteCollection : ContentSite {
}
}
