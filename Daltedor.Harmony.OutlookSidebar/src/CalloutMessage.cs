namespace Daltedor.Harmony.OutlookSidebar
{
    /// <summary>
    /// Analytics event sent when an info tip closes: how it closed, which tip, and how long it was
    /// shown.
    /// </summary>
    class CalloutMessage
    {
        public string CloseReason { get; set; }
        public string Name { get; set; }
        public string VisibleTime { get; set; }
    }
}
