/*
 * Defines the contract between a sidebar properties form's model and the view that shows it, and
 * the shared pieces that models and views use. Factory turns a PropertiesMode into a concrete
 * model and returns null for any mode it does not handle. LayoutOptions works like a Java enum
 * whose constants read and strip "--Name--" markers at the start of strings. Adapter gives models
 * empty defaults and keeps the View handed to setView; its getSidebar and getViewItems read
 * through that View, so setView must come first. BaseAction reads its sidebar and items from a
 * View once, when it is constructed.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.properties.form
{
    using Disposable = com.daltedor.common.Disposable;
    using DisposableBase = com.daltedor.common.DisposableBase;
    using JColl = com.daltedor.common.collections.JColl;
    using JTextUtil = com.daltedor.common.JTextUtil;
    using OperationBase = com.daltedor.common.OperationBase;
    using IDialogHandler = com.daltedor.sharepoint.sidebar.dialogs.IDialogHandler;
    using ActionAttribute = com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute;
    using TrackableAction = com.daltedor.sharepoint.sidebar.actions.TrackableAction;
    using IOperationHandler = com.daltedor.sharepoint.sidebar.taxonomy.IOperationHandler;
    using ViewItem = com.daltedor.sharepoint.view.ViewItem;
    using IDisposable = org.eclipse.ui.services.IDisposable;
    using MnemonicAssigner = org.eclipse.ui.views.markers.MnemonicAssigner;
    using Character = java.lang.Character;

    using Control = org.eclipse.swt.widgets.Control;
    using Image = org.eclipse.swt.graphics.Image;

    /// <summary>
    /// The model side of a properties form; it is disposable through both disposal interfaces and
    /// receives operation callbacks as an IOperationHandler.
    /// </summary>
    public interface PropertiesFormModel : Disposable, IDisposable, IOperationHandler
    {
        PropertiesTabContainer.PropertiesMode getMode();

        void setView(/*final*/ View view);

        string getHeaderTitle();

        string getHeaderTitleTooltip(bool forReader);

        Image getHeaderImage();

        string[] getHeaderEntries();

        string[] getBodyEntries();

        string[] getFooterEntries();

        BaseAction[] getActions();

        bool verifyClose();

        MultiViewItemsProperties getItemProps();

        object[] getReopenArgs();

        ViewItem[] getBreadCrumbs();

        public class Factory
        {
            /// <summary>
            /// Checks the modes one by one; each matched mode builds a new model around itemProps.
            /// Only the DocEdit and DocUpload branches pass args on, so args is ignored for every
            /// other mode, e.g. PropertiesDocCheckOut builds DocumentModel(itemProps, true).
            /// </summary>
            public static PropertiesFormModel create(PropertiesTabContainer.PropertiesMode mode, MultiViewItemsProperties itemProps, /*final*/object[] args)
            {
                if (mode == PropertiesTabContainer.PropertiesMode.PropertiesItemView)
                {
                    return new CustomItemFormsViewModel(itemProps);
                }
                if (mode == PropertiesTabContainer.PropertiesMode.PropertiesItemEdit)
                {
                    return new CustomItemFormsEditModel(itemProps);
                }
                if (mode == PropertiesTabContainer.PropertiesMode.PropertiesItemNew)
                {
                    return new CustomItemFormsEditModel.New(itemProps);
                }
                if (mode == PropertiesTabContainer.PropertiesMode.PropertiesDocView)
                {
                    return PropertiesFormsDocViewModel.create(itemProps);
                }
                if (mode == PropertiesTabContainer.PropertiesMode.PropertiesDocCheckOut)
                {
                    return new CustomItemFormsEditModel.DocumentModel(itemProps, true);
                }
                if (mode == PropertiesTabContainer.PropertiesMode.PropertiesDocEdit)
                {
                    return new CustomItemFormsEditModel.DocumentModel(itemProps, false, args);
                }
                if (mode == PropertiesTabContainer.PropertiesMode.PropertiesDocUpload)
                {
                    return PropertiesFormsUploadModel.create(itemProps, args);
                }

                // Any mode not listed above ends here, so callers must be ready for a null model.
                return null;
            }
        }

        [Serializable]
        public sealed class LayoutOptions
        {
            public static readonly LayoutOptions LargerFont = new LayoutOptions("LargerFont", 0);
            public static readonly LayoutOptions ItalicFont = new LayoutOptions("ItalicFont", 1);
            public static readonly LayoutOptions StringValue = new LayoutOptions("StringValue", 2);
            public static readonly LayoutOptions StringKey = new LayoutOptions("StringKey", 3);
            public static readonly LayoutOptions FormatStart = new LayoutOptions("FormatStart", 4);
            public static readonly LayoutOptions FormatEnd = new LayoutOptions("FormatEnd", 5);
            public static readonly LayoutOptions ValueOnly = new LayoutOptions("ValueOnly", 6);
            public static readonly LayoutOptions MaxValueLines = new LayoutOptions("MaxValueLines", 7);
            public static readonly LayoutOptions PanelBottomMargin = new LayoutOptions("PanelBottomMargin", 8);
            public static readonly LayoutOptions PanelStart = new LayoutOptions("PanelStart", 9);
            public static readonly LayoutOptions PanelEnd = new LayoutOptions("PanelEnd", 10);
            public static readonly LayoutOptions AlignRight = new LayoutOptions("AlignRight", 11);
            public static readonly LayoutOptions AlignLeft = new LayoutOptions("AlignLeft", 12);
            public static readonly LayoutOptions AlignTop = new LayoutOptions("AlignTop", 13);
            public static readonly LayoutOptions AlignBottom = new LayoutOptions("AlignBottom", 14);
            public static readonly LayoutOptions AccessibleName = new LayoutOptions("AccessibleName", 15);
            public static readonly LayoutOptions ListVisibleColumn = new LayoutOptions("ListVisibleColumn", 16);
            public static readonly LayoutOptions NoWrap = new LayoutOptions("NoWrap", 17);
            public static readonly LayoutOptions UserNoticeBackground = new LayoutOptions("UserNoticeBackground", 18);

            /// <summary>
            /// The order here matches each constant's ordinal; values() hands out a clone so
            /// callers cannot reorder or replace entries in this array.
            /// </summary>
            private static readonly LayoutOptions[] allValues =
            {
                LargerFont, ItalicFont, StringValue, StringKey, FormatStart, FormatEnd, ValueOnly, MaxValueLines,
                PanelBottomMargin, PanelStart, PanelEnd, AlignRight, AlignLeft, AlignTop, AlignBottom,
                AccessibleName, ListVisibleColumn, NoWrap, UserNoticeBackground
            };

            private const string Mark = "--";
            private /*final*/ readonly string _name;
            private /*final*/ readonly int _ordinal;
            private /*final*/ readonly string strVal;

            /// <summary>
            /// Reads the option name between the leading and the next "--". Example: "--NoWrap--x"
            /// gives posMark 8, Substring(2, 6) is "NoWrap", so NoWrap is returned. With no closing
            /// mark, IndexOf returns -1, the length goes negative and Substring throws; an unknown
            /// name makes valueOf throw.
            /// </summary>
            public static LayoutOptions parse(/*final*/ string v)
            {
                if (v.StartsWith(Mark, StringComparison.Ordinal))
                {
                    // The search starts after the opening mark so that the opening "--" is not
                    // found again.
                    int posMark = v.IndexOf(Mark, Mark.Length, StringComparison.Ordinal);
                    return valueOf(v.Substring(Mark.Length, posMark - Mark.Length));
                }

                // A string without a leading mark is not an option string; null tells the caller
                // so without an exception.
                return null;
            }

            public override string ToString()
            {
                return strVal;
            }

            /// <summary>
            /// Strips this option's marker only by its length and never checks that v starts with
            /// it. Example: for MaxValueLines the marker "--MaxValueLines--" is 17 characters long,
            /// so "--MaxValueLines--3" gives "3".
            /// </summary>
            public string getValue(/*final*/ string v)
            {
                return privSkip(v);
            }

            /// <summary>
            /// Strips the marker the same way as the string overload, then parses the rest with
            /// defVal as the fallback passed to invParseInt; a v shorter than the marker throws
            /// before any parsing.
            /// </summary>
            public int getValue(string v, int defVal)
            {
                return JTextUtil.invParseInt(privSkip(v), defVal);
            }

            public static LayoutOptions[] values()
            {
                return (LayoutOptions[]) allValues.Clone();
            }

            /// <summary>
            /// A linear, case-sensitive match on the exact constant name: null throws
            /// ArgumentNullException and a name with no match throws ArgumentException.
            /// </summary>
            public static LayoutOptions valueOf(string str)
            {
                if (str == null)
                {
                    throw new ArgumentNullException("str");
                }

                foreach (LayoutOptions option in allValues)
                {
                    if (option._name == str)
                    {
                        return option;
                    }
                }

                throw new ArgumentException("No enum constant " + str);
            }

            public string name()
            {
                return _name;
            }

            public int ordinal()
            {
                return _ordinal;
            }

            /// <summary>
            /// Builds the marker string once here, so ToString and privSkip do not rebuild it on
            /// each call.
            /// </summary>
            private LayoutOptions(/*final*/ string str, /*final*/ int i)
            {
                _name = str;
                _ordinal = i;
                strVal = privToString();
            }

            private string privToString()
            {
                return Mark + _name + Mark;
            }

            /// <summary>
            /// Removes as many leading characters as this option's marker has; a v shorter than
            /// that makes Substring throw.
            /// </summary>
            private string privSkip(/*final*/ string v)
            {
                return v.Substring(strVal.Length);
            }
        }

        /// <summary>
        /// Base for concrete models: the abstract members must be supplied, while titles, entries
        /// and reopen arguments default to empty values or null. _view stays null until setView,
        /// and getSidebar and getViewItems dereference it.
        /// </summary>
        public abstract class Adapter : DisposableBase, PropertiesFormModel
        {
            protected internal View _view;

            public abstract bool onOperationStart(int operation, object param, IDialogHandler dh);

            public abstract bool onOperationEnd(int operation, object param, IDialogHandler dh);

            public abstract int getPriority();

            public abstract string getKey();

            public abstract PropertiesTabContainer.PropertiesMode getMode();

            public abstract Image getHeaderImage();

            public abstract PropertiesFormModel.BaseAction[] getActions();

            public abstract bool verifyClose();

            public abstract MultiViewItemsProperties getItemProps();

            public abstract ViewItem[] getBreadCrumbs();

            public Adapter()
            {
            }

            protected internal virtual SideBarViewPart getSidebar()
            {
                return _view.getSidebarViewPart();
            }

            public virtual void setView(View view)
            {
                _view = view;
            }

            public virtual string getHeaderTitle()
            {
                return "";
            }

            public virtual string getHeaderTitleTooltip(bool forReader)
            {
                return null;
            }

            public virtual string[] getHeaderEntries()
            {
                return new string[0];
            }

            public virtual string[] getBodyEntries()
            {
                return new string[0];
            }

            public virtual string[] getFooterEntries()
            {
                return new string[0];
            }

            protected internal ViewItem[] getViewItems()
            {
                return _view.getViewItems();
            }

            public virtual object[] getReopenArgs()
            {
                return new object[0];
            }

            /// <summary>
            /// Routes the Disposable member to the inherited isDisposed, so both disposal
            /// interfaces share one state.
            /// </summary>
            bool Disposable.isDisposed()
            {
                return isDisposed();
            }

            /// <summary>
            /// Routes the Eclipse IDisposable member to the inherited dispose, so disposing through
            /// either interface takes the same path.
            /// </summary>
            void IDisposable.dispose()
            {
                dispose();
            }
        }

        /// <summary>
        /// The sidebar and the items are read from the view once, in the constructor; later changes
        /// to the view's items do not reach _items.
        /// </summary>
        public class BaseAction : TrackableAction
        {
            /*final*/

            private int _style;

            /*final*/

            protected internal View _view;

            /*final*/

            protected internal ViewItem[] _items;

            /*final*/

            protected internal SideBarViewPart _sidebar;

            /// <summary>
            /// view must be non-null, because it is dereferenced at once. The constructor tracks
            /// the ViewFormSelected attribute and the captured items, so these are in place before
            /// the action is used.
            /// </summary>
            public BaseAction(/*final*/ View view, string name, int style) : base(name)
            {
                _view = view;
                _sidebar = _view.getSidebarViewPart();
                _items = _view.getViewItems();

                _style = style;

                trackAttribute(ActionAttribute.ViewFormSelected);
                trackItem(_items);
            }

            /// <summary>
            /// Uses style 16384, which getStyle then returns unchanged.
            /// </summary>
            public BaseAction(/*final*/ View view, string name) : this(view, name, 16384)
            {
            }

            /// <summary>
            /// Appends the mnemonic key in title case when the action's text gives a nonzero
            /// mnemonic. Example: a mnemonic of 's' turns the tooltip "Save" into "Save (Alt+S)".
            /// </summary>
            public override void setToolTipText(string toolTipText)
            {
                int mnem = MnemonicAssigner.getMnemonic(getText());

                if (0 != mnem)
                {
                    toolTipText += JTextUtil.format(" (Alt+{0})", new object[] { Character.valueOf(Character.toTitleCase((char)mnem)) });
                }

                base.setToolTipText(toolTipText);
            }

            /// <summary>
            /// Returns true only when JColl.hasElements accepts the array and every item passes
            /// PredRequiredFieldsFilled.
            /// </summary>
            public static bool readyForCheckin(/*final*/ ViewItem[] items)
            {
                if (JColl.hasElements(items) && JColl.areAll(items, new ViewItem.PredRequiredFieldsFilled()))
                {
                    return true;
                }
                return false;
            }

            public override int getStyle()
            {
                return _style;
            }

            /// <summary>
            /// Visible by default; a subclass can override this to hide its action.
            /// </summary>
            public virtual bool isVisible()
            {
                return true;
            }
        }

        /// <summary>
        /// The UI side of a form: models reach the sidebar, the shown items and the control through
        /// it, and can close it or reopen it in another mode.
        /// </summary>
        public interface View : Disposable, IDisposable
        {
            void close(OperationBase ob);

            SideBarViewPart getSidebarViewPart();

            PropertiesFormModel getModel();

            ViewItem[] getViewItems();

            Control getControl();

            bool isModified();

            bool verifyClose();

            bool applyEditorValues(bool b);

            void reopenMode(PropertiesTabContainer.PropertiesMode ptcpm, ViewItem[] viarr, params object[] objarr);
        }
    }
}
