namespace com.daltedor.contentlibrary {

/// <summary>
/// A list that is not a document library; its items are custom list items.
/// </summary>
public interface CustomList : ContentLibrary {
}
}
