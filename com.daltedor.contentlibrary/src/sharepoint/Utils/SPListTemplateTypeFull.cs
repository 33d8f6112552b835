namespace com.daltedor.contentlibrary.sharepoint.Utils
{
    /// <summary>
    /// Server template ids of list types known neither to SPListTemplateType nor to
    /// SPListTemplateType2013. None stands for an id that is not listed here.
    /// </summary>
    internal enum SPListTemplateTypeFull
    {
        None = 0,
        PromotedLinks = 170,
        AssetLibrary = 851
    }
}
