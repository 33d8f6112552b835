namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// How a connection signs in: plain HTTP authentication, forms login through
    /// authentication.asmx, or Windows authentication.
    /// </summary>
    public enum SharePointAuthenticationMode
    {
        HTTP,
        Forms,
        UseWindows
    }
}
