namespace Daltedor.Harmony.Code.Utilities
{
    /// <summary>
    /// MAPI result codes. A property read that fails yields the code instead of a value.
    /// </summary>
    public static class MAPICode
    {
        public const int MAPI_E_NOT_FOUND = unchecked((int)0x8004010F);
    }
}
