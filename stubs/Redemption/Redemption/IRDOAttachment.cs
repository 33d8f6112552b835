// Stand-in for Redemption.IRDOAttachment (the Redemption MAPI library).
namespace Redemption
{
    public interface IRDOAttachment
    {
        string DisplayName { get; }
        string FileName { get; }
        void SaveAsFile(string Path);
    }
}
