using Daltedor.Harmony.SaveAttachments;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

namespace Daltedor.Harmony.AddIn.SaveAttachments
{
    /// <summary>
    /// Outlook 2007 has no ribbon context menus: the "save attachments" entry is added to the
    /// attachment context menu each time Outlook shows it.
    /// </summary>
    internal class SaveAttachments2K7
    {
        private readonly ISaveAttachmentsSupport _support;

        public SaveAttachments2K7(Application application, ISaveAttachmentsSupport support)
        {
            _support = support;
            if (support != null)
                ((ApplicationEvents_11_Event)application).AttachmentContextMenuDisplay += OnAttachmentContextMenuDisplay;
        }

        private void OnAttachmentContextMenuDisplay(CommandBar commandBar, AttachmentSelection attachments)
        {
            if (!_support.Visible(attachments))
                return;
            var button = (CommandBarButton)commandBar.Controls.Add(MsoControlType.msoControlButton, Temporary: true);
            button.Caption = _support.Label;
            button.Click += (CommandBarButton ctrl, ref bool cancelDefault) => _support.Action(attachments, false);
        }
    }
}
