/*
 * Asks the user whether to go on when items have metadata that is dirty or has empty required
 * fields, and lets them switch that warning off. A subclass of BaseTaxonomyHandler supplies the
 * items. RequiredDialogType.classifyRequiredDialogType turns them into a reason, and that reason
 * picks both the TaxonomyField (which upload-configuration flag backs the checkbox) and the
 * message text from the dialog handler's taxonomy context. ContinueCheckedOutDialogRunner then
 * builds a TaxonomyDialog, shows it through the dialog handler and maps the integer result to a
 * DialogResponse. The handler compares that response with the context's continue response to
 * decide whether the operation goes on.
 */
using System;
using com.daltedor.common;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.properties;
using com.daltedor.sharepoint.view;
using ikvm.@internal;
using org.eclipse.jface.layout;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.taxonomy
{
    /// <summary>
    /// Holds no state of its own; it only groups the nested Java-style enums, the fields and the
    /// dialog that the handler flow uses.
    /// </summary>
    public class TaxonomyDialogUtil : java.lang.Object
    {
        public TaxonomyDialogUtil()
        {
        }

        /// <summary>
        /// Gets the text from the handler's taxonomy context, keyed by both the message key and the
        /// reason, so one key can give different wording per RequiredDialogType. The result may
        /// contain a {0} placeholder, which showContinueCheckedOutDialog fills in.
        /// </summary>
        public static string getMessage(TaxonomyDialogUtil.MessageKey messageKey, TaxonomyDialogUtil.RequiredDialogType reason, IDialogHandler dlgHandler)
        {
            return dlgHandler.getTaxonomyContext().getMessage(messageKey, reason);
        }

        /// <summary>
        /// Two-value Java-style enum for the answer given in the dialog. Its instances are
        /// singletons built once in the static constructor, so callers compare them by reference.
        /// </summary>
        [Serializable]
        public sealed class DialogResponse : java.lang.Enum
        {
            private static DialogResponse yes;

            private static DialogResponse no;

            private static DialogResponse[] VALUES;

            private DialogResponse(string @string, int n_ordinal) : base(@string, n_ordinal)
            {
            }

            static DialogResponse()
            {
                yes = new DialogResponse("Yes", 0);
                no = new DialogResponse("No", 1);
                VALUES = new DialogResponse[] { yes, no };
            }

            /// <summary>
            /// Maps the integer result returned by IDialogHandler.showDialog to an answer. Only 0
            /// gives Yes; 1, -1 or any other value gives No. For example, closing the dialog with a
            /// result of 1 yields No.
            /// </summary>
            public static TaxonomyDialogUtil.DialogResponse valueOf(int dlgResult)
            {
                return (dlgResult != 0) ? No : Yes;
            }

            /// <summary>
            /// Returns a copy of the array so that callers cannot reorder or overwrite the shared
            /// VALUES array.
            /// </summary>
            public static TaxonomyDialogUtil.DialogResponse[] values()
            {
                return (DialogResponse[])VALUES.Clone();
            }

            /// <summary>
            /// Looks the name up through java.lang.Enum.valueOf, so only the exact names "Yes" and
            /// "No" set in the static constructor match. An unknown name throws.
            /// </summary>
            public static DialogResponse valueOf(string name)
            {
                return (DialogResponse)java.lang.Enum.valueOf(ClassLiteral<DialogResponse>.Value, name);
            }

            public static DialogResponse Yes
            {
                get
                {
                    return yes;
                }
            }

            public static DialogResponse No
            {
                get
                {
                    return no;
                }
            }
        }

        /// <summary>
        /// Java-style enum of the message keys passed to the taxonomy context. Ordinals 0 to 6
        /// follow the order in the static constructor.
        /// </summary>
        [Serializable]
        public sealed class MessageKey : java.lang.Enum
        {
            private static MessageKey documentNotReadyForCheckinWarning;

            private static MessageKey documentsNotReadyForCheckinWarning;

            private static MessageKey continueWithCheckedOutDocument;

            private static MessageKey continueWithCheckedOutDocuments;

            private static MessageKey documentsNeedCheckIn;

            private static MessageKey documentNeedCheckIn;

            private static MessageKey documentsWillBeRemoved;

            private static MessageKey[] VALUES;

            private MessageKey(string @string, int n_ordinal) : base(@string, n_ordinal)
            {
            }

            public static TaxonomyDialogUtil.MessageKey[] values()
            {
                return (MessageKey[])VALUES.Clone();
            }

            public static MessageKey DocumentNotReadyForCheckinWarning
            {
                get
                {
                    return documentNotReadyForCheckinWarning;
                }
            }

            public static MessageKey DocumentsNotReadyForCheckinWarning
            {
                get
                {
                    return documentsNotReadyForCheckinWarning;
                }
            }

            public static MessageKey ContinueWithCheckedOutDocument
            {
                get
                {
                    return continueWithCheckedOutDocument;
                }
            }

            public static MessageKey ContinueWithCheckedOutDocuments
            {
                get
                {
                    return continueWithCheckedOutDocuments;
                }
            }

            public static MessageKey DocumentsNeedCheckIn
            {
                get
                {
                    return documentsNeedCheckIn;
                }
            }

            public static MessageKey DocumentNeedCheckIn
            {
                get
                {
                    return documentNeedCheckIn;
                }
            }

            public static MessageKey DocumentsWillBeRemoved
            {
                get
                {
                    return documentsWillBeRemoved;
                }
            }

            /// <summary>
            /// Internal aliases that return the same instances as DocumentsNeedCheckIn and
            /// DocumentNeedCheckIn. Reference comparisons against either name therefore agree.
            /// </summary>
            internal static MessageKey jch
            {
                get { return documentsNeedCheckIn; }
            }

            internal static MessageKey jci
            {
                get { return documentNeedCheckIn; }
            }

            // The keys the properties conversation asks for, under the texts that say the same:
            // check-in after upload ({0} the place, or {0} the item and {1} the place), the
            // deleted-items warning, and the missing-required warnings before and after an operation.
            public static MessageKey UploadCheckInSeveral => documentsNeedCheckIn;
            public static MessageKey UploadCheckInSingle => documentNeedCheckIn;
            public static MessageKey EmptyRequiredDelete => documentsWillBeRemoved;
            public static MessageKey EmptyRequiredBeforeSingle => continueWithCheckedOutDocument;
            public static MessageKey EmptyRequiredBeforeSeveral => continueWithCheckedOutDocuments;
            public static MessageKey EmptyRequiredAfterSingle => documentNotReadyForCheckinWarning;
            public static MessageKey EmptyRequiredAfterSeveral => documentsNotReadyForCheckinWarning;

            /// <summary>
            /// Builds every key and then VALUES in ordinal order. The aliases above return null
            /// until this static constructor has run.
            /// </summary>
            static MessageKey()
            {
                documentNotReadyForCheckinWarning = new MessageKey("DocumentNotReadyForCheckinWarning", 0);
                documentsNotReadyForCheckinWarning = new MessageKey("DocumentsNotReadyForCheckinWarning", 1);
                continueWithCheckedOutDocument = new MessageKey("ContinueWithCheckedOutDocument", 2);
                continueWithCheckedOutDocuments = new MessageKey("ContinueWithCheckedOutDocuments", 3);
                documentsNeedCheckIn = new MessageKey("DocumentsNeedCheckIn", 4);
                documentNeedCheckIn = new MessageKey("DocumentNeedCheckIn", 5);
                documentsWillBeRemoved = new MessageKey("DocumentsWillBeRemoved", 6);
                VALUES = new MessageKey[]
                {
                    documentNotReadyForCheckinWarning,
                    documentsNotReadyForCheckinWarning,
                    continueWithCheckedOutDocument,
                    continueWithCheckedOutDocuments,
                    documentsNeedCheckIn,
                    documentNeedCheckIn,
                    documentsWillBeRemoved
                };
            }

            public static TaxonomyDialogUtil.MessageKey valueOf(string @string)
            {
                return (MessageKey)java.lang.Enum.valueOf(ClassLiteral<MessageKey>.Value, @string);
            }
        }

        /// <summary>
        /// Java-style enum of the reasons a warning dialog is needed. It is chosen from the items'
        /// metadata and used both to pick message text and to pick which configuration flag the
        /// checkbox controls.
        /// </summary>
        [Serializable]
        public sealed class RequiredDialogType : java.lang.Enum
        {
            private static RequiredDialogType missingRequiredProperties;

            private static RequiredDialogType propertiesFailingValidation;

            private static RequiredDialogType requiredAndUnsubmittedProperties;

            private static RequiredDialogType[] VALUES;

            private RequiredDialogType(string @string, int n_ordinal) : base(@string, n_ordinal)
            {
            }

            static RequiredDialogType()
            {
                missingRequiredProperties = new RequiredDialogType("MissingRequiredProperties", 0);
                propertiesFailingValidation = new RequiredDialogType("PropertiesFailingValidation", 1);
                requiredAndUnsubmittedProperties = new RequiredDialogType("RequiredAndUnsubmittedProperties", 2);
                VALUES = new RequiredDialogType[] { missingRequiredProperties, propertiesFailingValidation, requiredAndUnsubmittedProperties };
            }

            /// <summary>
            /// Scans the items and returns early as soon as any item has been seen dirty and any
            /// item (not necessarily the same one) has had empty required fields. Example: the
            /// first item is dirty with all fields filled and the second is clean with an empty
            /// required field, which gives RequiredAndUnsubmittedProperties on the second pass.
            /// </summary>
            public static TaxonomyDialogUtil.RequiredDialogType classifyRequiredDialogType(ViewItem[] items)
            {
                bool dirty = false;
                bool emptyRequired = false;
                foreach (ViewItem viewItem in items)
                {
                    MetadataItem metadata = viewItem.getMetadata();
                    if (metadata.isDirty())
                    {
                        dirty = true;
                    }
                    if (metadata.hasEmptyRequiredFields())
                    {
                        emptyRequired = true;
                    }
                    if (dirty && emptyRequired)
                    {
                        return RequiredAndUnsubmittedProperties;
                    }
                }
                // Reached only when the two flags never both became true. With no dirty item,
                // including an empty array, the result is MissingRequiredProperties whatever
                // emptyRequired is. With dirty items but no empty required field, the result is
                // PropertiesFailingValidation.
                if (!dirty)
                {
                    return MissingRequiredProperties;
                }
                return PropertiesFailingValidation;
            }

            /// <summary>
            /// Copy of the shared array, like the other values methods, so the ordinal order stored
            /// in VALUES cannot be changed from outside.
            /// </summary>
            public static TaxonomyDialogUtil.RequiredDialogType[] values()
            {
                return (RequiredDialogType[])VALUES.Clone();
            }

            public static RequiredDialogType valueOf(string @string)
            {
                return (RequiredDialogType)java.lang.Enum.valueOf(ClassLiteral<RequiredDialogType>.Value, @string);
            }

            public static RequiredDialogType MissingRequiredProperties
            {
                get
                {
                    return missingRequiredProperties;
                }
            }

            public static RequiredDialogType PropertiesFailingValidation
            {
                get
                {
                    return propertiesFailingValidation;
                }
            }

            public static RequiredDialogType RequiredAndUnsubmittedProperties
            {
                get
                {
                    return requiredAndUnsubmittedProperties;
                }
            }
        }

        /// <summary>
        /// A yes/no warning setting shown as a checkbox in TaxonomyDialog. getValue true means the
        /// warning is wanted, and showMode decides whether the checkbox is shown, shown disabled or
        /// left out.
        /// </summary>
        public interface TaxonomyField
        {
            bool getValue();

            void setValue(bool b);

            TaxonomyDialogUtil.TaxonomyField.ShowMode showMode();

            /// <summary>
            /// Java-style enum for how TaxonomyDialog presents the checkbox. Show makes it
            /// editable, Readonly makes it visible but disabled, and Hide omits the custom area
            /// entirely.
            /// </summary>
            [Serializable]
            public sealed class ShowMode : java.lang.Enum
            {
                private static ShowMode show;

                private static ShowMode @readonly;

                private static ShowMode hide;

                private static ShowMode[] VALUES;

                private ShowMode(string @string, int n_ordinal) : base(@string, n_ordinal)
                {
                }

                static ShowMode()
                {
                    show = new ShowMode("Show", 0);
                    @readonly = new ShowMode("Readonly", 1);
                    hide = new ShowMode("Hide", 2);
                    VALUES = new TaxonomyDialogUtil.TaxonomyField.ShowMode[]
                    {
                        show,
                        @readonly,
                        hide
                    };
                }

                public static TaxonomyDialogUtil.TaxonomyField.ShowMode[] values()
                {
                    return (ShowMode[])VALUES.Clone();
                }

                public static TaxonomyDialogUtil.TaxonomyField.ShowMode valueOf(string @string)
                {
                    return (ShowMode)java.lang.Enum.valueOf(ClassLiteral<ShowMode>.Value, @string);
                }

                public static TaxonomyDialogUtil.TaxonomyField.ShowMode Show
                {
                    get
                    {
                        return show;
                    }
                }

                public static TaxonomyDialogUtil.TaxonomyField.ShowMode Readonly
                {
                    get
                    {
                        return @readonly;
                    }
                }

                public static TaxonomyDialogUtil.TaxonomyField.ShowMode Hide
                {
                    get
                    {
                        return hide;
                    }
                }
            }
        }

        /// <summary>
        /// A field whose warning can never be turned off. getValue is always true, writes are
        /// ignored and Hide keeps the checkbox out of the dialog.
        /// </summary>
        public class AlwaysWarnTaxonomyField : java.lang.Object, TaxonomyField
        {
            public AlwaysWarnTaxonomyField()
            {
            }

            public virtual bool getValue()
            {
                return true;
            }

            public virtual void setValue(bool value)
            {
            }

            public virtual TaxonomyDialogUtil.TaxonomyField.ShowMode showMode()
            {
                return TaxonomyDialogUtil.TaxonomyField.ShowMode.Hide;
            }
        }

        /// <summary>
        /// Base for handlers that warn before an operation. Subclasses supply the items through
        /// getTaxonomyItems, and the UI operation context passed to the constructor provides the
        /// shell and the sidebar.
        /// </summary>
        public abstract class BaseTaxonomyHandler : java.lang.Object
        {
            protected internal UIOperationContext _uiOperationContext;

            protected internal abstract ViewItem[] getTaxonomyItems();

            /// <summary>
            /// Only PropertiesFailingValidation maps to the validation-rule setting.
            /// MissingRequiredProperties and RequiredAndUnsubmittedProperties both use the
            /// missing-required-fields setting.
            /// </summary>
            protected internal virtual TaxonomyDialogUtil.TaxonomyField getTaxonomyField()
            {
                ViewItem[] taxonomyItems = getTaxonomyItems();
                TaxonomyDialogUtil.RequiredDialogType dialogType = TaxonomyDialogUtil.RequiredDialogType.classifyRequiredDialogType(taxonomyItems);
                if (dialogType == TaxonomyDialogUtil.RequiredDialogType.PropertiesFailingValidation)
                {
                    return new TaxonomyDialogUtil.FailingLibraryValidationTaxonomyField();
                }
                return new TaxonomyDialogUtil.MissingRequiredTaxonomyField();
            }

            public BaseTaxonomyHandler(UIOperationContext uiCtx)
            {
                _uiOperationContext = uiCtx;
            }

            protected internal virtual SideBarViewPart getSideBar()
            {
                return _uiOperationContext.getViewPart();
            }

            /// <summary>
            /// Returns true when the operation should go on. When the chosen warning setting is off
            /// it returns true at once and shows no dialog. Otherwise it shows the dialog and
            /// returns true only if the answer equals the taxonomy context's continue response.
            /// </summary>
            protected internal virtual bool showContinueCheckedOutDialog(TaxonomyDialogUtil.MessageKey msgKey, string[] dialogButtonLabels, int defaultIndex, IDialogHandler dialogHandler)
            {
                TaxonomyDialogUtil.TaxonomyField taxonomyField = getTaxonomyField();
                if (!taxonomyField.getValue())
                {
                    return true;
                }
                ViewItem[] taxonomyItems = getTaxonomyItems();
                TaxonomyDialogUtil.RequiredDialogType reason = TaxonomyDialogUtil.RequiredDialogType.classifyRequiredDialogType(taxonomyItems);
                string message = TaxonomyDialogUtil.getMessage(msgKey, reason, dialogHandler);
                // Builds the quoted item name with surrounding spaces, for example " 'a.txt' " for
                // an item named a.txt, which goes into the message when exactly one item is
                // involved.
                string text = JTextUtil.format(" '{0}' ", new object[] { taxonomyItems[0].getName() });
                // Fills {0} in the message. A single item gets its quoted name, and any other
                // count gets a lone space, so the sentence reads without a name.
                string msg = JTextUtil.format(message, new object[] { (taxonomyItems.Length != 1) ? " " : text });
                ContinueCheckedOutDialogRunner widgetOperation = new ContinueCheckedOutDialogRunner(this, taxonomyField, msg, dialogButtonLabels, defaultIndex, dialogHandler);
                // The runner is executed through JUIUtil.syncExec and its result is cast back to
                // DialogResponse. The runner itself shows the dialog and selects the document tab.
                TaxonomyDialogUtil.DialogResponse dialogResponse = (TaxonomyDialogUtil.DialogResponse)JUIUtil.syncExec(widgetOperation);
                // Which answer counts as continuing is set by the taxonomy context, not by this
                // method, so a context may treat either Yes or No as going on.
                if (dialogResponse == dialogHandler.getTaxonomyContext().continueCheckedOutResponse())
                {
                    return true;
                }
                return false;
            }

            protected internal virtual int getHandledOperationTypes()
            {
                return 3615;
            }

            /// <summary>
            /// Carries everything the dialog needs into the call made by JUIUtil.syncExec: the
            /// owning handler, the warning field, the formatted message, the button labels, the
            /// default button index and an optional dialog handler.
            /// </summary>
            internal class ContinueCheckedOutDialogRunner : java.lang.Object, RunnableWithResult
            {
                internal TaxonomyDialogUtil.BaseTaxonomyHandler handler;

                private TaxonomyDialogUtil.TaxonomyField value;

                private string msg;

                private string[] buttonLabels;

                private int index;

                private IDialogHandler dialogHandler;

                internal ContinueCheckedOutDialogRunner(TaxonomyDialogUtil.BaseTaxonomyHandler tdubth, TaxonomyDialogUtil.TaxonomyField tdutf, string str, string[] strarr, int i, IDialogHandler idh)
                {
                    handler = tdubth;
                    value = tdutf;
                    msg = str;
                    buttonLabels = strarr;
                    index = i;
                    dialogHandler = idh;
                }

                /// <summary>
                /// Builds the dialog with the check-out title and the context's shell, then shows
                /// it and maps the integer result through DialogResponse.valueOf.
                /// </summary>
                public virtual TaxonomyDialogUtil.DialogResponse run()
                {
                    TaxonomyDialogUtil.TaxonomyDialog dlg = new TaxonomyDialogUtil.TaxonomyDialog(value, PropertyMessages.PropertiesSessionCheckOutDocuments, msg, buttonLabels, index, handler._uiOperationContext.getShell());
                    // When no handler was given, DialogHandler.Default is used to show the dialog.
                    IDialogHandler val = (IDialogHandler)JTextUtil.valOrDefault(dialogHandler, DialogHandler.Default);
                    TaxonomyDialogUtil.DialogResponse dialogResponse = TaxonomyDialogUtil.DialogResponse.valueOf(val.showDialog(dlg));
                    // Runs after every answer, so the sidebar's document tab is selected whichever
                    // button was pressed.
                    handler.getSideBar().selectDocumentTab();
                    return dialogResponse;
                }

                /// <summary>
                /// Explicit RunnableWithResult implementation that returns the same DialogResponse
                /// as an object, for callers that only know the interface.
                /// </summary>
                object RunnableWithResult.run()
                {
                    return run();
                }
            }
        }

        /// <summary>
        /// Backs the checkbox with the upload configuration's warn-about-failing-validation-rules
        /// flag. Changing the checkbox writes through to that configuration, and the
        /// configuration's read-only flag turns the checkbox into Readonly.
        /// </summary>
        public class FailingLibraryValidationTaxonomyField : java.lang.Object, TaxonomyField
        {
            public FailingLibraryValidationTaxonomyField()
            {
            }

            public virtual bool getValue()
            {
                return UploadConfiguration.getUploadConfiguration().getWarnAboutFailingValidationRules();
            }

            public virtual void setValue(bool value)
            {
                UploadConfiguration.getUploadConfiguration().setWarnAboutFailingValidationRules(value);
            }

            public virtual TaxonomyDialogUtil.TaxonomyField.ShowMode showMode()
            {
                return (UploadConfiguration.getUploadConfiguration().isWarnAboutFailingValidationRulesReadOnly() ? TaxonomyDialogUtil.TaxonomyField.ShowMode.Readonly : TaxonomyDialogUtil.TaxonomyField.ShowMode.Show);
            }
        }

        /// <summary>
        /// Same pattern as the validation field but on the warn-about-missing-required-fields flag,
        /// used for both missing-required reasons.
        /// </summary>
        public class MissingRequiredTaxonomyField : java.lang.Object, TaxonomyField
        {
            public MissingRequiredTaxonomyField()
            {
            }

            public virtual bool getValue()
            {
                return UploadConfiguration.getUploadConfiguration().getWarnAboutMissingRequiredFields();
            }

            public virtual void setValue(bool value)
            {
                UploadConfiguration.getUploadConfiguration().setWarnAboutMissingRequiredFields(value);
            }

            public virtual TaxonomyDialogUtil.TaxonomyField.ShowMode showMode()
            {
                return UploadConfiguration.getUploadConfiguration().isWarnAboutMissingRequiredFieldsReadOnly() ? TaxonomyDialogUtil.TaxonomyField.ShowMode.Readonly : TaxonomyDialogUtil.TaxonomyField.ShowMode.Show;
            }
        }

        /// <summary>
        /// Ask-once style dialog whose checkbox is tied to a TaxonomyField. The message label's
        /// width is clamped between scaled minimum and maximum widths.
        /// </summary>
        public class TaxonomyDialog : DoNotAskMeDialog
        {
            private static readonly int MIN_DIALOG_WIDTH_IN_PIXELS;

            private static readonly int MAX_DIALOG_WIDTH_IN_PIXELS;

            private const int H_INDENT_IN_PIXELS = 0;

            private const int V_INDENT_IN_PIXELS = 7;

            private readonly TaxonomyDialogUtil.TaxonomyField taxField;

            /// <summary>
            /// The default button index is passed to the base constructor in two positions. The
            /// field is stored after the base constructor has run.
            /// </summary>
            public TaxonomyDialog(TaxonomyDialogUtil.TaxonomyField taxField, string dialogTitle, string dialogMessage, string[] dialogButtonLabels, int defaultIndex, Shell shell) : base(shell, dialogTitle, dialogMessage, 4, dialogButtonLabels, defaultIndex, defaultIndex)
            {
                this.taxField = taxField;
            }

            /// <summary>
            /// Widths are scaled once per process through JUIUtil.scale. At a scale of 1 they are
            /// 240 and 500 pixels.
            /// </summary>
            static TaxonomyDialog()
            {
                MIN_DIALOG_WIDTH_IN_PIXELS = JUIUtil.scale(240);
                MAX_DIALOG_WIDTH_IN_PIXELS = JUIUtil.scale(500);
            }

            /// <summary>
            /// With Hide nothing is wired. Otherwise the checkbox starts checked when the warning
            /// is off, so checked means "don't warn", and it can be changed only in Show mode;
            /// Readonly shows the current state disabled.
            /// </summary>
            protected internal override void addListener(Button warningBtn)
            {
                if (taxField.showMode() == TaxonomyDialogUtil.TaxonomyField.ShowMode.Hide)
                {
                    return;
                }
                warningBtn.setSelection(taxField.getValue() ? false : true);
                ((Control)warningBtn).setEnabled(taxField.showMode() == TaxonomyDialogUtil.TaxonomyField.ShowMode.Show);
                warningBtn.addSelectionListener(new WarningSelectionListener(this));
            }

            /// <summary>
            /// Returning null for Hide leaves out the base class's custom area, so no checkbox
            /// appears for fields such as AlwaysWarnTaxonomyField.
            /// </summary>
            protected internal override Control createCustomArea(Composite parent)
            {
                if (taxField.showMode() == TaxonomyDialogUtil.TaxonomyField.ShowMode.Hide)
                {
                    return null;
                }
                return base.createCustomArea(parent);
            }

            /// <summary>
            /// Sizes the message label only when the base class has created one. Its natural width
            /// plus the horizontal indent of 0 is used as a width hint.
            /// </summary>
            protected internal override Control createMessageArea(Composite composite)
            {
                Control result = base.createMessageArea(composite);
                if (messageLabel != null)
                {
                    GridDataFactory gridDataFactory = GridDataFactory.fillDefaults();
                    int hint = ((Control)messageLabel).computeSize(SWT.DEFAULT, SWT.DEFAULT).x + H_INDENT_IN_PIXELS;
                    // Clamps the hint. At a scale of 1, a 180-pixel label is widened to 240 and a
                    // 650-pixel label is narrowed to 500, so long messages wrap instead of
                    // stretching the dialog.
                    if (hint < MIN_DIALOG_WIDTH_IN_PIXELS)
                    {
                        hint = MIN_DIALOG_WIDTH_IN_PIXELS;
                    }
                    if (hint > MAX_DIALOG_WIDTH_IN_PIXELS)
                    {
                        hint = MAX_DIALOG_WIDTH_IN_PIXELS;
                    }
                    gridDataFactory.indent(H_INDENT_IN_PIXELS, V_INDENT_IN_PIXELS);
                    gridDataFactory.grab(true, false);
                    // The label is left-aligned
                    // horizontally and centred vertically.
                    gridDataFactory.align(SWT.LEFT, SWT.CENTER);
                    gridDataFactory.hint(hint, SWT.DEFAULT);
                    gridDataFactory.applyTo((Control)messageLabel);
                }
                return result;
            }

            /// <summary>
            /// Keeps the warning setting in step with the checkbox while the dialog is open, so the
            /// change takes effect through setValue without waiting for the dialog to close.
            /// </summary>
            internal class WarningSelectionListener : SelectionAdapter
            {
                internal TaxonomyDialogUtil.TaxonomyDialog dialog;

                internal WarningSelectionListener(TaxonomyDialogUtil.TaxonomyDialog tdutd)
                {
                    dialog = tdutd;
                }

                public override void widgetSelected(SelectionEvent e)
                {
                    TaxonomyDialogUtil.TaxonomyField a = dialog.taxField;
                    bool b;
                    // Inverts the checkbox state because it means "don't warn": checked stores
                    // false and unchecked stores true in the field.
                    if (((Button)e.widget).getSelection()) b = false; else b = true;
                    a.setValue(b);
                }
            }
        }
    }
}
