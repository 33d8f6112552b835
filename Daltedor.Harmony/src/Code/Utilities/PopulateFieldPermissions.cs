namespace Daltedor.Harmony.Code.Utilities
{
    /// <summary>
    /// Bits of the fields mask that MailUtils.PopulateMessageFields fills, as the sidebar sends
    /// them: bit 0 addresses, 1 category, 2 saved location, 3 preview data, 4 archive data, and
    /// bit 10 (always set by the sidebar) the content type.
    /// </summary>
    public static class PopulateFieldPermissions
    {
        public const int Production = 1 << 0;
        public const int Categories = 1 << 1;
        public const int SharepointLocation = 1 << 2;
        public const int HTMLBody = 1 << 3;
        public const int EvaultData = 1 << 4;
        public const int Content = 1 << 10;
    }
}
