using System;
using System.Windows.Forms;

namespace Daltedor.Harmony.SaveAttachments
{
    /// <summary>
    /// Drives saving for one window. End is raised when the operation completes.
    /// </summary>
    public interface ISaveAttachmentsInvoker
    {
        event EventHandler<SaveAttachmentsEndEventArgs> End;

        bool ReplaceWithLinks { get; set; }

        /// <summary>
        /// Null leaves unique email naming to the implementation.
        /// </summary>
        bool? ForceUniqueEmailname { get; set; }

        /// <summary>
        /// Convert specified uploadables.
        /// </summary>
        /// <param name="uploadables">
        /// Array of uploadable that should be converted or null if
        /// all of them should be converted.
        /// </param>
        void Convert(IUploadable[] uploadables);
        /// <summary>
        /// Each overload adds one parameter. The ones with fewer parameters fill in defaults for
        /// the rest.
        /// </summary>
        DialogResult PromptAndConvert();
        DialogResult PromptAndConvert(bool selectAllAttachments, bool selectMsg);
        DialogResult PromptAndConvert(
            bool selectAllAttachments,
            bool selectMsg,
            bool canSaveForcefully,
            bool replaceAttachmentsWithLinks);
        DialogResult PromptAndConvert(
            bool selectAllAttachments,
            bool selectMsg,
            bool canSaveForcefully,
            bool replaceAttachmentsWithLinks, 
            ILocation location);
        /// <summary>
        /// Runs the method on the UI thread that owns the invoker.
        /// </summary>
        void UIInvoke(MethodInvoker method);
    }
}
