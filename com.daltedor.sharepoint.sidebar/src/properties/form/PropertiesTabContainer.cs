/*
 * A tab control that shows property forms for view items, adding one form as a tab on each
 * createTabs call. Each form's control is stacked in a StackLayoutContainer, and selecting a tab
 * raises that tab's control to the top. createTabs builds a model from the items and a
 * PropertiesMode, wraps it in a PropertiesForm, adds and selects the form, then tells registered
 * listeners. close tells the listeners and disposes the container. Enabling or disabling the UI
 * goes to the container and then to its top control, if that control handles it.
 */
using System;
using ikvm.@internal;
using java.util;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.controls;
using com.daltedor.common.patterns;
using com.daltedor.sharepoint.sidebar.extensions;
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using com.daltedor.sharepoint.sidebar.tabs;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.properties.form {
    #region Ḉlass Properties Tab Container
    public class PropertiesTabContainer : TabControl, JobProgressUI.ProgressUIProvider, IUIWidgetsHandler {
        /// <summary>
        /// Interface for a listener of a "properties tab opened/closed".
        /// </summary>
        public interface PropertiesTabListener {
            /// <summary>
            /// Informs that a "properties tab opened".
            /// </summary>
            void onPropertiesTabOpen(PropertiesTabContainer ptc, PropertiesForm pf);

            /// <summary>
            /// Informs that a "properties tab closed".
            /// </summary>
            void onPropertiesTabClose(PropertiesTabContainer ptc, PropertiesForm pf, OperationBase ob);
        }

        /// <summary>
        /// Enum-style class with seven modes whose ordinals 0 to 6 follow their order in _values;
        /// only PropertiesItemView and PropertiesDocView are read-only, and PropertiesDocEdit and
        /// PropertiesDocCheckOut share one display format.
        /// </summary>
        [Serializable]
        public sealed class PropertiesMode : java.lang.Enum
        {
            public static readonly PropertiesMode PropertiesItemNew;
            public static readonly PropertiesMode PropertiesItemView;
            public static readonly PropertiesMode PropertiesItemEdit;
            public static readonly PropertiesMode PropertiesDocView;
            public static readonly PropertiesMode PropertiesDocEdit;
            public static readonly PropertiesMode PropertiesDocCheckOut;
            public static readonly PropertiesMode PropertiesDocUpload;

            private string _displayFormat; //PropertiesMode
            private bool _readOnly;
            /// <summary>
            /// Holds every mode in ordinal order; values() returns a copy made with arraycopy, so
            /// callers cannot change the shared array.
            /// </summary>
            private static PropertiesMode[] _values;

            public bool isReadOnly( //PropertiesMode
            ) {
                return _readOnly;
            }

            public string getDisplayName(ViewItem[] items //PropertiesMode
            ) {
                // Only the first item's type is put into the format, and the result is
                // upper-cased; an empty items array throws IndexOutOfRangeException and a null one
                // throws NullReferenceException.
                return JTextUtil.format(_displayFormat, items[0].getType()).ToUpper();
            }

            public static PropertiesMode[] values() {
                PropertiesMode[] result = new PropertiesMode[_values.Length];
                java.lang.System.arraycopy(_values, 0, result, 0, result.Length);
                return result;
            }

            /// <summary>
            /// Shorthand for a mode that is not read-only.
            /// </summary>
            private PropertiesMode(string name, int ordinal, string displayFormat //PropertiesMode
            )
                : this(name, ordinal, displayFormat, false) {
            }

            private PropertiesMode(string name, int ordinal, string displayFormat, bool readOnly //PropertiesMode
            )
                : base(name, ordinal) {
                _readOnly = readOnly;
                this._displayFormat = displayFormat;
            }

            static PropertiesMode() {
                PropertiesItemNew = new PropertiesMode("PropertiesItemNew", 0,
                    PropertyMessages.ItemFormDetails);

                PropertiesItemView = new PropertiesMode("PropertiesItemView", 1,
                    PropertyMessages.ItemFormDetails, true);

                PropertiesItemEdit = new PropertiesMode("PropertiesItemEdit", 2,
                    PropertyMessages.ItemFormEditItem);

                PropertiesDocView = new PropertiesMode("PropertiesDocView", 3,
                    PropertyMessages.PropertiesFormViewDocProperties, true);

                PropertiesDocEdit = new PropertiesMode("PropertiesDocEdit", 4,
                    PropertyMessages.PropertiesFormEditProperties);

                PropertiesDocCheckOut = new PropertiesMode("PropertiesDocCheckOut", 5,
                    PropertyMessages.PropertiesFormEditProperties);

                PropertiesDocUpload = new PropertiesMode("PropertiesDocUpload", 6,
                    PropertyMessages.PropertiesFormEditUploaded);

                // Built only after all seven instances exist, since the static readonly fields are
                // null until they are assigned above.
                _values = new PropertiesMode[] { PropertiesItemNew, PropertiesItemView, PropertiesItemEdit,
                                                 PropertiesDocView, PropertiesDocEdit, PropertiesDocCheckOut, PropertiesDocUpload };
            }

            public static PropertiesMode valueOf( //PropertiesMode
                string str
            ) {
                // Looks a mode up by the name passed to its constructor, for example
                // "PropertiesDocView" gives PropertiesDocView; java.lang.Enum.valueOf throws
                // IllegalArgumentException for a name that matches no mode.
                return (PropertiesMode) java.lang.Enum.valueOf(
                    ClassLiteral<PropertiesMode>.Value, str);
            }
        }

        //begin PropertiesTabContainer extends TabControl<ITab>

        private
        ListenerContainer
        _propsTabListener;

        /// <summary>
        /// Stacks the controls of all tabs; selectTab decides which one is on top.
        /// </summary>
        private StackLayoutContainer _topContainer;

        private UIOperationContext _uiCtx;

        /// <summary>
        /// Created as a child of this control by SideBarViewPart.createPanelHolder and handed out
        /// by getProgressPanel.
        /// </summary>
        private TightContainer _progressPanel;

        public virtual void enableUIWidgets( //PropertiesTabContainer
            bool enable
        ) {
            bool enableWidget = enable;

            // The container itself is switched first; of the stacked controls, only the one on top
            // is told, and only if it implements IUIWidgetsHandler.
            _topContainer.setEnabled(enableWidget);

            if (_topContainer.getTopControl() != null &&
                _topContainer.getTopControl() is IUIWidgetsHandler) {
                IUIWidgetsHandler wnd =
                    (IUIWidgetsHandler)
                    _topContainer.getTopControl()
                    ;
                wnd.enableUIWidgets(enableWidget);
            }
        }

        public PropertiesTabContainer( //PropertiesTabContainer
            Composite parent, int style, UIOperationContext uiCtx
        ): base(parent, false, style) {
            // Created for the PropertiesTabListener type; createTabs and close cast its publisher
            // to that interface to send the open and close events.
            this._propsTabListener =
                new ListenerContainer(
                    ClassLiteral<PropertiesTabContainer.PropertiesTabListener>
                    .Value);

            // Fills all space in the grid, both ways; the progress panel is created after it as a
            // second child.
            _topContainer = new StackLayoutContainer(this, SWT.NONE);
            _topContainer.setLayoutData(
                new GridData(SWT.FILL, SWT.FILL, true, true));

            _progressPanel =
                SideBarViewPart.createPanelHolder(this);

            _uiCtx = uiCtx;
        }

        public virtual void addPropertiesTabListener( //PropertiesTabContainer
            PropertiesTabContainer.PropertiesTabListener listener
        ) {
            _propsTabListener.addListener((object)listener);
        }

        public virtual void createTabs(//PropertiesTabContainer
            PropertiesTabContainer.PropertiesMode mode, ViewItem[] items, ViewItem[] breadCrumbs, params object[] args
        ) {
            // Only the first item's library is asked for its field definitions, passing true,
            // before the model is built; the returned value is not used.
            if (JColl.hasElements(items) && items[0].getLibrary() != null) {
                items[0].getLibrary().getFieldsDefinition(true);
            }
            // All items go into one model, with common properties turned off and the breadcrumbs
            // attached.
            MultiViewItemsProperties props =
                new MultiViewItemsProperties(Arrays.asList((object[])items));
            props.setShowCommonProps(false);
            props.setBreadCrumbs(breadCrumbs);
            PropertiesFormModel propertiesFormModel =
                PropertiesFormModel.Factory.create(
                    mode, props, args);
            // The form is a child of this container and shares the UI context given to the
            // constructor.
            PropertiesForm pf = new PropertiesForm(this, SWT.NONE, propertiesFormModel, _uiCtx);

            // The tab is added with false and then selected explicitly, which also raises the
            // form's control to the top of the stack; listeners hear of the new form only after it
            // is shown.
            addTab(pf, false);
            selectTab(pf);
            ((PropertiesTabContainer.PropertiesTabListener)_propsTabListener.getPublisher(
                )).onPropertiesTabOpen(
                    this, pf);
            return;
        }

        public virtual StackLayoutContainer getTopContainer( //PropertiesTabContainer
        ) {
            return _topContainer;
        }

        public virtual void close( //PropertiesTabContainer
            PropertiesForm form, OperationBase afterClose
        ) {
            // Makes close a no-op once the container is disposed, so listeners are not told twice.
            if (this.isDisposed()) {
                return;
            }
            ((PropertiesTabContainer.PropertiesTabListener)_propsTabListener.getPublisher(
                )).onPropertiesTabClose(
                    this, form, afterClose);
            // Listeners get the form and the afterClose operation while the container is still
            // alive; the container is disposed last.
            base.dispose();
            return;
        }

        public override void selectTab( //PropertiesTabContainer
            ITab tab
        ) {
            base.selectTab(tab);
            // A null tab clears the top control, so the stack shows nothing.
            _topContainer
                .setTopControl(tab == null ? null : tab.getControl());
            return;
        }

        public virtual TightContainer getProgressPanel( //PropertiesTabContainer
        ) {
            return _progressPanel;
        }

        protected internal override void onDispose( //PropertiesTabContainer
        ) {
            // Releases the listener container that createTabs and close send events through.
            _propsTabListener.dispose();
            return;
        }

        public override bool setFocus( //PropertiesTabContainer
        ) {
            // Focus goes to the selected tab's control when there is one, otherwise to the tab
            // control itself.
            if (getSelectedTab() != null) {
                return getSelectedTab().getControl().setFocus();
            }
            return base.setFocus();
        }

        public virtual SideBarViewPart getSidebar( //PropertiesTabContainer
        ) {
            // The sidebar is taken from the UI context given at construction.
            return _uiCtx.getViewPart();
        }

        //end PropertiesTabContainer TabControl<ITab>
    }
    #endregion
}
