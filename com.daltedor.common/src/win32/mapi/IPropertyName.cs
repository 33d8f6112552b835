namespace com.daltedor.common.win32.mapi
{
    /// <summary>A MAPI named property: a numeric id (LID) or a name, in a property set (see PropertyName).</summary>
    public interface IPropertyName
    {
        int getLid();
    }
}
