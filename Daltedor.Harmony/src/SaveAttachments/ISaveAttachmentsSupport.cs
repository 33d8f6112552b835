/*
 * Handler for one kind of uploadable, shown in the UI with a label. Its three Action overloads run
 * the action from a window or from a selection, and Enable and Visible report whether it applies.
 * forceUnique is nullable, so null is a third state.
 */
using System;
using Microsoft.Office.Interop.Outlook;

namespace Daltedor.Harmony.SaveAttachments
{
    public interface ISaveAttachmentsSupport 
    {
        string Label { get; }
        UploadableType Type { get; }

        void Action(object activeWindow, bool selectAllAttachments, bool canSaveForcefully, ILocation location, bool? forceUnique);
        void Action(object activeWindow, bool selectAllAttachments);
        void Action(AttachmentSelection selection, bool selectAllAttachments);

        bool Enable(object activeWindow);

        bool Visible(AttachmentSelection selection);
        bool Visible(object activeWindow);
    }
}
