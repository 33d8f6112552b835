/*
 * Rewrites a Word-edited Outlook mail so that successfully uploaded attachments become hyperlinks
 * in the body. FillRTFShapes first pairs each replacement context with an attachment icon in the
 * document, matching visible attachments to icon shapes by position. Convert then walks the
 * contexts. For each one it deletes the icon, or the attachment itself when there is no icon, and
 * writes link text, optional picture links and separators. On the last context of non-enterprise
 * builds it also writes a powered-by line. The addRc flag chooses between shape-based formatting
 * and plain-text separators. It comes from the RTF body for events and is forced on whenever an
 * icon is found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Daltedor.Harmony.AddIn.Properties;
using Daltedor.Harmony.Config;
using Daltedor.Harmony.Utils;
using com.daltedor.utils;
using log4net;
using Outlook = Microsoft.Office.Interop.Outlook;
using Word = Microsoft.Office.Interop.Word;
using System.Windows.Forms;
using Daltedor.Native;
using Daltedor.Utils;

namespace Daltedor.Harmony.AddIn.Conversion
{
    internal class RichTextMailConverter: MailConverter
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// MAPI property read through PropertyAccessor by IsHidden; attachments it marks hidden are
        /// left out of the pairing of attachments to icons.
        /// </summary>
        private const string PR_ATTACHMENT_HIDDEN = "http://schemas.microsoft.com/mapi/proptag/0x7FFE000B";

        public RichTextMailConverter(IOutlookItem item, IAttachmentsProcessingSession session, bool replaceWithLinks,
                                     IUploadable[] uploadables, Control uiInvoker, bool itemIsReadOnly)
            : base(item, session, replaceWithLinks, uploadables, uiInvoker, itemIsReadOnly)
        {
        }

        public override string Convert(IEnumerable<AttachmentReplacementContext> replacements)
        {
            // Read-only items are not modified; like every other path, this returns an empty
            // string.
            if (ItemIsReadOnly) return String.Empty;

            if (Item.Document == null)
            {
                DialogUtils.ShowError(((IMainWindowAccess)ActiveSession.MainWindow).MainWindow,
                                      "Can not intercept this mail because it does not have a Word editor");
                return string.Empty;
            }

            var addRc = true;
            // For events on O2K16, addRc stays true only if the item has an RTFBody whose bytes
            // MailUtils.IsHTMLRTF accepts; a missing property or a failed read turns it off.
            if (Item.Addin.IsO2K16 && Item.IsEvent)
            {
                try
                {
                    var payloadController = Item.ItemProperties["RTFBody"];
                    addRc = Item.IsEvent && (payloadController != null &&
                                             MailUtils.IsHTMLRTF(payloadController.Value as byte[]));
                }
                catch (System.Exception)
                {
                    addRc = false;
                    Log.Error("Failed to retrieve RTFBody for mail item");
                }
            }

            // Must run before the loop because it sets ctx.RTFShape, which decides below whether
            // the icon or the attachment is removed.
            FillRTFShapes(replacements);   
            bool someAttachmentsDeleted = false; // if true the deleted attachments horizontal line header will be created
            int replacementsProcessed = 0;
            object placeToCreatePoweredBy = null;
            foreach (var ctx in replacements)
            {
                // Counted before the status check, so skipped contexts also count; the checks
                // against replacements.Count() below therefore fire only when the final context is
                // OK.
                replacementsProcessed++;
                if (ctx.Status != AttachmentUploadStatus.OK)
                {
                    continue;
                }

                object att = Missing.Value;

                #region Create hyperlinks and inline attachment and position of RTF shapes

                var rtfShape = ctx.RTFShape;
                object displayed = ctx.TextLink;
                object owTextLink = ctx.OWATextLink;
                object owTextTitle = ctx.OWATextTitle;

                object first = 0, temp = 0;
                // Without an icon shape the insertion point is an empty range at document position
                // 0, so the link is written at the top of the body.
                var range = (rtfShape != null) ? rtfShape.Range : Item.Document.Range(ref first, ref temp);
                object linkRange = range;

                if (rtfShape != null)
                {
                    // Finding an icon turns shape formatting back on, even if the RTFBody check
                    // turned it off.
                    addRc = true;
                    rtfShape.Delete();
                } else
                {
                    someAttachmentsDeleted = true;
                    ctx.DeleteAttachment();
                }

                temp = range.End;
                // Keeps the smallest start among processed ranges; for example, ranges starting at
                // 40 and then 12 leave 12, which is where the powered-by block is later written.
                placeToCreatePoweredBy = (placeToCreatePoweredBy == null) ? range.Start : Math.Min((int) placeToCreatePoweredBy, range.Start);
                // For non-event items, a picture from LinkFilePath is inserted and wrapped in a
                // hyperlink to TextLink, and the cursor then moves past the picture.
                if (!Item.IsEvent)
                {
                    var shape = range.InlineShapes.AddPicture(ctx.LinkFilePath, ref att, ref att, ref linkRange);
                    shape.ScaleHeight = 100f;
                    shape.ScaleWidth = 100f;
                    var shapeHyperlink = range.Hyperlinks.Add(shape, ref displayed, ref att, ref att, ref att, ref att);
                    temp = shape.Range.End;
                }
                range = Item.Document.Range(ref temp, ref temp);

                // The links header is written only on the last context, and only when at least one
                // attachment was deleted; otherwise a single space separates the entries.
                if (someAttachmentsDeleted && replacementsProcessed == replacements.Count())
                  range.Text = ActiveSession.ActiveService.ConversionLinksHeader + "\n ";
                else
                  range.Text = " ";
                temp = range.End;
                range = range.Document.Range(ref temp, ref temp);

                // Events show the full file name and other items drop the extension, so report.pdf
                // shows as report; with addRc off, the link text is TextLink itself.
                object oDisplayed = Item.IsEvent ? ctx.FileName : Path.GetFileNameWithoutExtension(ctx.FileName);
                if (!addRc) 
                    oDisplayed = displayed;

                // TextLink serves as both address and screen tip, and the cursor then moves to the
                // link's end for the next insertion.
                var hyperlink = range.Hyperlinks.Add(range, ref displayed, ref att, ref displayed, ref oDisplayed, ref att);
                temp = hyperlink.Range.End;
                range = range.Document.Range(ref temp, ref temp);

                // An optional second link in parentheses points to OWATextLink and shows
                // OWATextTitle.
                bool has_owTextLink = owTextLink != null && CultureUtils.NotEmpty(owTextLink.ToString());
                if (has_owTextLink)
                {
                    range.Text = " (";
                    temp = range.End;
                    range = range.Document.Range(ref temp, ref temp);

                    hyperlink = range.Hyperlinks.Add(range, ref owTextLink, ref att, ref owTextLink, ref owTextTitle, ref att);
                    temp = hyperlink.Range.End;
                    range = range.Document.Range(ref temp, ref temp);

                    range.Text = ")";
                }

                temp = range.End;
                range = range.Document.Range(ref temp, ref temp);

                // The first context gets a separator only when it had no icon and its attachment
                // was deleted: a Word horizontal line when addRc is on, or a line of underscores
                // as text otherwise.
                if (someAttachmentsDeleted && replacementsProcessed == 1)
                {
                    object r2 = range;
                    if (addRc)
                        range.InlineShapes.AddHorizontalLineStandard(ref r2);
                    else
                        range.Text = "\n________________________________________\n";
                } 
                else
                    range.Text = addRc ? "   " : "\n";// Avoid the problem \n into green box

                // On the last context, unless the build is enterprise, a block is inserted at the
                // earliest processed position. It is a newline, a bold gray 10pt label, a 10pt
                // link to Resources.PoweredByLink, and then a colon with two newlines.
                if (replacementsProcessed == replacements.Count() && !HarmonyConfig.IsEnterprise)
                {
                    object poweredByLink = Resources.PoweredByLink;
                    string poweredBy = DisplayStrings.PoweredBy;
                    object poweredByText = "vendor.example";

                    // Add a newline at the end
                    range = range.Document.Range(ref placeToCreatePoweredBy, ref placeToCreatePoweredBy);
                    range.Text = Environment.NewLine;
                    placeToCreatePoweredBy = range.End;

                    // Add powered by: 
                    range = range.Document.Range(ref placeToCreatePoweredBy, ref placeToCreatePoweredBy);
                    range.Text = poweredBy + ' ';
                    range.Font.Bold = 1;
                    range.Font.Size = 10f;
                    range.Font.Color = Word.WdColor.wdColorGray60;
                    placeToCreatePoweredBy = range.End;

                    // Add obvaro link
                    range = range.Document.Range(ref placeToCreatePoweredBy, ref placeToCreatePoweredBy);
                    var poweredByHyperlink = range.Hyperlinks.Add(range, ref poweredByLink, ref att, ref poweredByLink, ref poweredByText, ref att);
                    poweredByHyperlink.Range.Font.Size = 10f; // Adjust font size for Outlook specific
                    placeToCreatePoweredBy = poweredByHyperlink.Range.End;

                    // Add final newlines
                    range = range.Document.Range(ref placeToCreatePoweredBy, ref placeToCreatePoweredBy);
                    range.Text = ':' + Environment.NewLine + Environment.NewLine;
                }

                #endregion
            }

            // Discard the Document while switching between mails
            foreach (var ctx in replacements)
                ctx.RTFShape = null;

            return String.Empty;
        }

        /// <summary>
        /// Reads the hidden flag through a RefDisposer-wrapped PropertyAccessor; any exception
        /// counts as not hidden, so that attachment stays in the pairing.
        /// </summary>
        private static bool IsHidden(Outlook.Attachment att)
        {
            try
            {
                using (var propAccessor = att.PropertyAccessor.RefDisposer())
                {
                    return propAccessor.Item.GetProperty<bool>(PR_ATTACHMENT_HIDDEN);
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the first context whose Index equals the Outlook attachment's Index, or null
        /// when none does.
        /// </summary>
        private static AttachmentReplacementContext MatchContext(IEnumerable<AttachmentReplacementContext> replacements,
                                                                 Outlook.Attachment att)
        {
            return replacements.FirstOrDefault(ctx => ctx.Index == att.Index);
        }

        /// <summary>
        /// Orders inline shapes by their start position in the document, releasing both Range
        /// objects after each comparison.
        /// </summary>
        private class ShapeComparer : IComparer<Word.InlineShape>
        {
            public int Compare(Word.InlineShape x, Word.InlineShape y)
            {
                Word.Range rx = x.Range, ry = y.Range;
                using (new RefDisposer(new object[] { rx, ry }))
                {
                    return rx.Start.CompareTo(ry.Start);
                }
            }
        }

        /// <summary>
        /// Sets RTFShape on each context whose attachment lines up with an icon shape, so Convert
        /// can replace the icon in place.
        /// </summary>
        private void FillRTFShapes(IEnumerable<AttachmentReplacementContext> replacements)
        {
            Word.Document doc = Item.Document;
            object missing = Missing.Value;
            // A protected document is unprotected first, so its shapes can be read and later
            // deleted.
            if (doc.ProtectionType != Word.WdProtectionType.wdNoProtection)
            {
                doc.Unprotect( ref missing);
            }

            // Only embedded OLE objects with the FileAttach or MsgAttach ProgID count as
            // attachment icons, and sorting puts them in document order.
            var shapes = doc.InlineShapes.Cast<Word.InlineShape>()
                            .Where(shape =>
                                   shape.Type == Word.WdInlineShapeType.wdInlineShapeEmbeddedOLEObject &&
                                   shape.OLEFormat != null &&
                                   (shape.OLEFormat.ProgID == "Outlook.FileAttach" ||
                                    shape.OLEFormat.ProgID == "Outlook.MsgAttach")).ToList();
            shapes.Sort(new ShapeComparer());

            Outlook.Attachment[] allAttachments = Item.GetAttachments();
            var validAttachments =
                allAttachments.Where(att => !IsHidden(att))
                              .ToList();

            using (new RefDisposer(allAttachments)) // dispose only Outlook attachments. The shapes have to stay for later use.
            {
                // Pairing is by position: the j-th non-hidden attachment gets the j-th icon. For
                // example, with 3 visible attachments and 2 icons, the third attachment's context
                // receives no shape here.
                for (int j = 0; j < validAttachments.Count; j++)
                {
                    var match = MatchContext(replacements, validAttachments[j]);
                    if (match != null)
                    {
                        if (j < shapes.Count)
                        {
                            match.RTFShape = shapes[j];
                        }
                    }
                }
            }
        }
    }
}
