/*
 * Lets the user pick terms from a taxonomy term set shown as a tree and gathers them in a
 * text-with-suggestions control, whose selection becomes the dialog's value. renderPanelContents
 * builds an optional Create button (only when the field definition is open), then the tree, then
 * the Select button with the suggested list. Select, Enter or a double-click on a tree row goes
 * through selectTerm, which passes on only taggable, non-root terms. Create inserts a placeholder
 * DummyTerm through the content provider and opens an inline Text editor over it. Committing a
 * name runs an operation that adds the term, reloads the tree and selects the new term.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.toolkit;

using ikvm.lang;
using ikvm.runtime;

using java.util;

using org.eclipse.jface.dialogs;
using org.eclipse.jface.resource;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.custom;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar
{
	namespace properties
	{
		/// <summary>
		/// The ISuggestedListOwner members at the end of the class map the list's outcomes: reason
		/// 1 goes to okPressed, onCancel goes to cancelPressed, and focus loss does nothing.
		/// </summary>
		public class TermSetDialog : PropertyDialog, ISuggestedListOwner
		{
			public TermSetDialog([In] Shell shell, [In] object value
								,[In] BasePropertyUIItem owner
								,[In] string title
								,[In] TaxonomyFieldDefinition description)
				: base(shell, title, true, owner.getValidator()
						,false)
			{
				_desc = description;
				// A single-valued owner passes the terms; a multi-valued one passes them wrapped.
				_terms = (!owner.isMultiValue()) ? ((ITerm[]) value) : ((ITerm[]) ((com.daltedor.common.ArrayWrapper) value).arr);
			}

			/// <summary>
			/// The empty label fills the second column of the two-column grid, so the tree that
			/// follows starts on a fresh row.
			/// </summary>
			private void createNewTermButton([In] Composite parent)
			{
				_createTermButton = new Button(parent, SWT.PUSH);
				_createTermButton.setText(new java.lang.StringBuilder(" ").append(Messages.TermSetDialog_Create).append(" ").toString());
				GridData layoutData = new GridData(SWT.LEFT, SWT.FILL, false, false);
				_createTermButton.setLayoutData(layoutData);
				_createTermButton.addSelectionListener(new TermSetDialog.SelectionAdapterAnonymousInnerClassHelper(this));
				Label label = new Label(parent, SWT.NONE);
				label.setLayoutData(new GridData(SWT.LEFT, SWT.TOP, true, false));
			}

			/// <summary>
			/// Builds the term tree, wires its selection, key and mouse listeners, and enables
			/// tooltips so that TermSetLabelProvider.getToolTipText is used.
			/// </summary>
			private void createTermStoreTree(Composite termsParent)
			{
				_termsSetViewer = new TreeViewer(termsParent, SWT.BORDER);
				GridData layoutData = new GridData(SWT.FILL, SWT.FILL, true, true);
				_termsSetViewer.getControl().setLayoutData(layoutData);
				// Setting the span after setLayoutData still takes effect because the viewer
				// control holds this same GridData object, and layout happens later.
				layoutData.horizontalSpan = 2;
				_termsSetViewer.setContentProvider(new TermSetDialog.TermSetContentProvider(this, null));
				_termsSetViewer.setLabelProvider(new TermSetDialog.TermSetLabelProvider(this, null));
				// The input is the whole term set; getElements turns it into the root term, and
				// expanding to level 2 shows the root with its direct children.
				_termsSetViewer.setInput(_desc.getTermSet());
				_termsSetViewer.expandToLevel(2);
				ColumnViewerToolTipSupport.enableFor(_termsSetViewer);
				Tree tree = _termsSetViewer.getTree();
				tree.addSelectionListener(new TermSetDialog.SelectionAdapterAnonymousInnerClassHelper2(this));
				tree.addKeyListener(new TermSetDialog.KeyAdapterAnonymousInnerClassHelper(this, tree));
				tree.addMouseListener(new TermSetDialog.MouseAdapterAnonymousInnerClassHelper(this));
				// Focus is set later on the UI thread, once the dialog has opened; the runnable
				// checks for disposal in case the dialog is gone by then.
				Display.getDefault().asyncExec(new TermSetDialog.TermSetDialogAnonymousInnerClassHelper(this, tree));
			}

			private void createSelectTextControl([In] Composite parent)
			{
				GridData selectButtonData = new GridData(SWT.FILL, SWT.FILL, false, false);
				_selectButton = new Button(parent, SWT.PUSH);
				_selectButton.setLayoutData(selectButtonData);
				_selectButton.setText(new java.lang.StringBuilder(" ").append(Messages.TermSetDialog_Select).append(" ").toString());
				_selectButton.addSelectionListener(new TermSetDialog.SelectionAdapterAnonymousInnerClassHelper3(this));
				// The suggested list starts with the initial terms from the constructor, and its
				// labels show full paths when the field definition asks for them.
				_suggestedList = new TextWithSuggestedList(this, new TermLabelsProvider(_desc, java.lang.Boolean.valueOf(_desc.isPathRendered())), parent, (object[]) _terms, new TermSetDialog.AnonymousStyle(this));
			}

			/// <summary>
			/// Reference comparison against the term set's root; the root only holds other terms
			/// and is never added to the selection.
			/// </summary>
			private bool isRoot([In] object data)
			{
				if (data == ((ICustomTermSet) _desc.getTermSet()).getRootTerm()) return true;
				return false;
				}

			private void disableCreateItem()
			{
				_createTermButton.setEnabled(false);
			}

			/// <summary>
			/// Precondition: the term must be in the viewer's current content, so that setSelection
			/// yields at least one selected TreeItem to reveal.
			/// </summary>
			internal virtual void showItem([In] ITerm term)
			{
				_termsSetViewer.setSelection(new StructuredSelection(term));
				Tree tree = _termsSetViewer.getTree();
				TreeItem[] selection = tree.getSelection();
				TreeItem item = selection[0];
				_termsSetViewer.getTree().showItem(item);
			}

			/// <summary>
			/// Guard that is true while a create operation is running, so focus loss or Enter
			/// during that time does not start a second creation.
			/// </summary>
			private bool inUpdateProcess()
			{
				return _inUpdateProcess;
			}

			/// <summary>
			/// Closes the inline editor and then clears the guard that updateText set before
			/// starting the operation.
			/// </summary>
			private void finish([In] ITerm term, [In] Text text)
			{
				stopEditing(term, text);
				setInUpdateProcess(false);
			}

			private void setInUpdateProcess([In] bool flag)
			{
				_inUpdateProcess = flag;
			}

			/// <summary>
			/// Clearing _newDummyTerm before setInput is what makes the content provider stop
			/// adding the placeholder row. Reached only through addTerm, which needs the Create
			/// button, so enableCreateItem has a button to enable.
			/// </summary>
			private void stopEditing(ITerm term, Text text)
			{
				text.dispose();
				_newDummyTerm = null;
				_termsSetViewer.setInput(_desc.getTermSet());
				_termsSetViewer.refresh((object) term, false);
				_termsSetViewer.expandToLevel(2);
				enableCreateItem();
			}

			private void enableCreateItem()
			{
				_createTermButton.setEnabled(true);
			}

			/// <summary>
			/// OK is blocked while the suggested list holds entries that match no term, or more
			/// than one term for a single-valued field. The dialog then stays open after the error
			/// box.
			/// </summary>
			protected internal override void okPressed()
			{
				if (_suggestedList.hasNewItems())
				{
					JUIUtil.openErrorMessageBox(Messages.TermSetDialog_EditingFailed, PropertyMessages.NoValidTermsExist, getShell());
					return;
				}
				if (!((ITermsProvider)_desc).isMulti() && (_suggestedList.getSelectedItems()).Length > 1)
				{
					JUIUtil.openErrorMessageBox(Messages.TermSetDialog_EditingFailed, PropertyMessages.SingleTermAllowed, getShell());
					return;
				}
				base.okPressed();
			}

			/// <summary>
			/// Does nothing when nothing is selected, when the selection is not an ITerm, or when
			/// it is the root. A term that is not available for tagging is also ignored, with no
			/// message.
			/// </summary>
			private void selectTerm()
			{
				TreeSelection selection = (TreeSelection)_termsSetViewer.getSelection();
				object selectedElement = selection.getFirstElement();
				if (selectedElement == null || !(selectedElement is ITerm) || isRoot(selectedElement))
				{
					return;
				}
				ITerm term = (ITerm) selectedElement;
				if (term.isAvailableForTagging())
				{
					_suggestedList.selectItem(term);
				}
			}

			/// <summary>
			/// Shared commit path for Enter and focus loss. While an operation runs, further calls
			/// return at once. Blank or whitespace-only input closes the editor without creating
			/// anything. Otherwise the guard is set before start, so the focus loss caused by
			/// disposing the editor cannot submit the same name twice.
			/// </summary>
			private void updateText([In] ITerm term, [In] TreeItem item, [In] Text text
									)
			{
				string textValue = text.getText().Trim();
				if (inUpdateProcess())
				{
					return;
				}
				if (JTextUtil.IsNullOrEmpty(textValue))
				{
					finish(term, text);
				}
				else
				{
					setInUpdateProcess(true);
					new TermSetDialog.UIOperationBaseAnonymousInnerClassHelper(this, "Create term", term, textValue, text).start();
				}
			}

			/// <summary>
			/// The selection is returned wrapped in an ArrayWrapper, whether or not the field is
			/// multi-valued.
			/// </summary>
			protected internal override object getValue()
			{
				return new ArrayWrapper(_suggestedList.getSelectedItems());
			}

			protected internal override void configureShell([In] Shell shell)
			{
				base.configureShell(shell);
				shell.setMinimumSize(320, 300);
			}

			/// <summary>
			/// The two-column grid fills row by row, so this call order fixes the layout: Create
			/// button and filler, then the tree spanning both columns, then the Select button and
			/// the suggested list.
			/// </summary>
			protected internal override void renderPanelContents([In] Composite parent)
			{
				Composite composite = new Composite(parent, SWT.NONE);
				composite.setLayout(new GridLayout(2, false));
				GridData gridData = new GridData(SWT.FILL, SWT.FILL, true, true);
				composite.setLayoutData(gridData);
				if (_desc.isOpen())
				{
					createNewTermButton(composite);
				}
				createTermStoreTree(composite);
				createSelectTextControl(composite);
			}

			/// <summary>
			/// The suggested-list control is disposed before the base dialog closes.
			/// </summary>
			public override bool close()
			{
				_suggestedList.dispose();
				return base.close();
			}

			/// <summary>
			/// A non-null term becomes the placeholder's parent. Expanding it before the refresh
			/// makes the viewer create the placeholder's row, so showItem can select it. A null
			/// term puts the placeholder at top level, next to the root.
			/// </summary>
			protected internal virtual void addTerm([In] ICustomTerm term)
			{
				disableCreateItem();
				ICustomTerm newDummyTerm = new TermSetDialog.DummyTerm(this, term);
				_newDummyTerm = newDummyTerm;
				if (term != null)
				{
					_termsSetViewer.setExpandedState(term, true);
					_termsSetViewer.refresh((object) term, false);
				}
				else
				{
					_termsSetViewer.refresh();
				}
				showItem(newDummyTerm);
				Tree tree = _termsSetViewer.getTree();
				TreeItem[] selection = tree.getSelection();
				TreeItem item = selection[0];
				// grabHorizontal stretches the Text across the item's width. Focus loss and Enter
				// commit through updateText; Escape, by key or by traversal, cancels through
				// stopEditing.
				TreeEditor editor = new TreeEditor(tree);
				editor.grabHorizontal = true;
				Text text = new Text(tree, SWT.NONE);
				text.selectAll();
				text.setFocus();
				text.addFocusListener(new TermSetDialog.FocusAdapterAnonymousInnerClassHelper(this, term, item, text));
				text.addKeyListener(new TermSetDialog.KeyAdapterAnonymousInnerClassHelper2(this, term, item, text));
				text.addTraverseListener(new TermSetDialog.TraverseListenerAnonymousInnerClassHelper(this, term, text));
				editor.setEditor(text, item);
				text.forceFocus();
			}

			/// <summary>
			/// Neither button is made the shell's default, so Enter in the tree or in the term
			/// editor is left to their own key listeners instead of pressing OK.
			/// </summary>
			protected internal override void createButtonsForButtonBar(Composite parent)
			{
				createButton(parent, IDialogConstants.OK_ID, IDialogConstants.OK_LABEL, false);
				createButton(parent, IDialogConstants.CANCEL_ID, IDialogConstants.CANCEL_LABEL, false);
			}

			public virtual void applyValue(int reason)
			{
				// Any reason other than 1 is ignored.
				if (reason == 1)
				{
					okPressed();
				}
			}

			public virtual void onFocusLost()
			{
			}

			public virtual void onCancel()
			{
				cancelPressed();
			}

			/// <summary>
			/// Field definition that supplies the term set, the open, multi and path-rendering
			/// flags, and addTerms.
			/// </summary>
			private TaxonomyFieldDefinition _desc;
			private TreeViewer _termsSetViewer;
			private Button _selectButton;
			/// <summary>
			/// Non-null only while the inline create editor is open; the content provider reads it
			/// to place the placeholder row.
			/// </summary>
			private ICustomTerm _newDummyTerm;
			private Button _createTermButton;
			private bool _inUpdateProcess;
			private ModifyListener _modifyListener;
			private TextWithSuggestedList _suggestedList;
			/// <summary>
			/// Initial terms from the constructor, used only to seed the suggested list.
			/// </summary>
			private ITerm[] _terms;

			/// <summary>
			/// Placeholder row for a term being named: empty label, no id, no children and not
			/// taggable, so selectTerm ignores it and the Select button is disabled on it.
			/// CompareTo returns 1 against anything.
			/// </summary>
			internal class DummyTerm : java.lang.Object, ICustomTerm, ITerm, IComparable, java.lang.Comparable
			{
				internal TermSetDialog this_0;

				private ICustomTerm _parent;

				public virtual int CompareTo([In] object other)
				{
					return 1;
				}

				public virtual ICustomTerm[] getChildren()
				{
					return new ICustomTerm[0];
				}

				public virtual string getLabel()
				{
					return "";
				}

				public virtual ICustomTerm getParent()
				{
					return _parent;
				}

				public virtual string getPath()
				{
					return null;
				}

				public virtual string getTermId()
				{
					return null;
				}

				public virtual string getPlace()
				{
					return null;
				}

				public virtual int getOrder()
				{
					return 0;
				}

				public virtual bool isAvailableForTagging()
				{
					return false;
				}

				public virtual string[] getMergedTerms()
				{
					return null;
				}

				public virtual string[] getSynonyms()
				{
					return null;
				}

				/// <summary>
				/// Java-side Comparable entry point that forwards to the .NET CompareTo.
				/// </summary>
				public virtual int compareTo([In] object that)
				{
					return CompareTo(that);
				}

				public virtual string getDescription()
				{
					return "";
				}

				internal DummyTerm(TermSetDialog tsd, [In] ICustomTerm ict)
				{
					this_0 = tsd;
					_parent = ict;
				}
			}

			/// <summary>
			/// Create button handler: the new term goes under the selected tree element, or under
			/// the root when nothing is selected. The cast assumes every tree element is an
			/// ICustomTerm.
			/// </summary>
			internal class SelectionAdapterAnonymousInnerClassHelper : SelectionAdapter
			{
				internal TermSetDialog this_0;

				internal SelectionAdapterAnonymousInnerClassHelper(TermSetDialog tsd)
				{
					this_0 = tsd;
				}

				public override void widgetSelected(SelectionEvent e)
				{
					TreeSelection selection = (TreeSelection)this_0._termsSetViewer.getSelection();
					object selectedElement = selection.getFirstElement();
					ICustomTerm term = (selectedElement == null) ? ((ICustomTermSet) this_0._desc.getTermSet()).getRootTerm() : ((ICustomTerm) selectedElement);
					this_0.addTerm(term);
				}
			}

			/// <summary>
			/// Tree content comes from ICustomTerm parent and child links, plus the placeholder
			/// while one exists.
			/// </summary>
			internal sealed class TermSetContentProvider : java.lang.Object, ITreeContentProvider, IStructuredContentProvider, IContentProvider
			{
				internal TermSetDialog this_0;

				public void dispose()
				{
				}

				public void inputChanged([In] Viewer viewer, [In] object oldInput, [In] object newInput)
				{
				}

				public object getParent([In] object element)
				{
					return ((ICustomTerm)element).getParent();
				}

				/// <summary>
				/// Reports only real children, so a parent whose sole child is the placeholder
				/// shows no expander. addTerm expands such a parent explicitly.
				/// </summary>
				public bool hasChildren([In] object element)
				{
					return JColl.hasElements(((ICustomTerm)element).getChildren());
				}

				/// <summary>
				/// Copies into an array one slot longer and puts the placeholder last. For example,
				/// 3 children become 4 elements, with the placeholder at index 3.
				/// </summary>
				private ITerm[] createDummyChildren(ITerm[] children)
				{
					ITerm[] newChildren = new ITerm[children.Length + 1];
					for (int i = 0; i < children.Length; i++)
					{
						newChildren[i] = children[i];
					}
					newChildren[children.Length] = this_0._newDummyTerm;
					return newChildren;
				}

				public object[] getChildren([In] object parentElement)
				{
					ICustomTerm[] children = ((ICustomTerm)parentElement).getChildren();
					// The placeholder is added only under the element that is, by reference, its
					// parent; every other node gets its real children.
					if (this_0._newDummyTerm == null || this_0._newDummyTerm.getParent() != parentElement)
					{
						return ((object[])children);
					}
					return ((object[])createDummyChildren(children));
				}

				public object[] getElements([In] object inputElement)
				{
					ITerm[] elements = new ITerm[]
					{
						((ICustomTermSet)inputElement).getRootTerm()
					};
					// The top level is just the root. A placeholder with a null parent is added
					// beside it, giving [root, placeholder].
					if (this_0._newDummyTerm == null || this_0._newDummyTerm.getParent() != null)
					{
						return ((object[])elements);
					}
					return ((object[])createDummyChildren(elements));
				}

				/// <summary>
				/// Forwarding constructor; the second argument is ignored.
				/// </summary>
				internal TermSetContentProvider([In] TermSetDialog tsd, TermSetDialog.TermSetContentProvider tsdtscp)
					: this(tsd)
				{
				}

				private TermSetContentProvider([In] TermSetDialog tsd)
				{
					this_0 = tsd;
				}
			}

			internal sealed class TermSetLabelProvider : ColumnLabelProvider
			{
				internal TermSetDialog this_0;

				public override void addListener([In] ILabelProviderListener listener)
				{
				}

				public override void dispose()
				{
				}

				public override bool isLabelProperty([In] object element, [In] string property)
				{
					return false;
				}

				public override void removeListener([In] ILabelProviderListener listener)
				{
				}

				/// <summary>
				/// Leaf terms and terms with children get different images.
				/// </summary>
				public override Image getImage([In] object element)
				{
					return (!JColl.hasElements(((ICustomTerm)element).getChildren())) ? FabricImages.__na18869db593b8c56d5d42b59.getImage() : FabricImages.__n06c8c9f40fdee1b057c9b135.getImage();
				}

				public override string getText([In] object element)
				{
					((ITerm)element).getDescription();
					return ((ITerm)element).getLabel();
				}

				/// <summary>
				/// The description is wrapped at width 65 and prefixed with the description label.
				/// A null result when the wrapped text is empty means no tooltip is shown.
				/// </summary>
				public override string getToolTipText([In] object element)
				{
					ITerm term = (ITerm)element;
					string text = JTextUtil.wrapToMultiLineString(term.getDescription(), " ", 65);
					return (!JTextUtil.notEmpty(text)) ? null : new java.lang.StringBuilder().append(SideBarMessages.SiteItemDescriptionToolTip).append(text).toString();
				}

				internal TermSetLabelProvider([In] TermSetDialog tsd, TermSetDialog.TermSetLabelProvider tsdtslp)
					: this(tsd)
				{
				}

				private TermSetLabelProvider([In] TermSetDialog tsd)
				{
					this_0 = tsd;
				}
			}

			internal class SelectionAdapterAnonymousInnerClassHelper3 : SelectionAdapter
			{
				internal TermSetDialog this_0;

				internal SelectionAdapterAnonymousInnerClassHelper3(TermSetDialog tsd)
				{
					this_0 = tsd;
				}

				public override void widgetSelected(SelectionEvent e)
				{
					this_0.selectTerm();
				}
			}

			internal class SelectionAdapterAnonymousInnerClassHelper2 : SelectionAdapter
			{
				internal TermSetDialog this_0;

				internal SelectionAdapterAnonymousInnerClassHelper2(TermSetDialog tsd)
				{
					this_0 = tsd;
				}

				/// <summary>
				/// The Select button follows the clicked row: disabled for the root and for ITerm
				/// rows not available for tagging, enabled otherwise.
				/// </summary>
				public override void widgetSelected([In] SelectionEvent e)
				{
					object data = e.item.getData();
					if (this_0.isRoot(data) || data is ITerm && !((ITerm) data).isAvailableForTagging())
					{
						this_0._selectButton.setEnabled(false);
					}
					else
					{
						this_0._selectButton.setEnabled(true);
					}
				}
			}

			internal class KeyAdapterAnonymousInnerClassHelper : KeyAdapter
			{
				internal TermSetDialog this_0;

				private Tree tree_;

				internal KeyAdapterAnonymousInnerClassHelper(TermSetDialog tsd, Tree t)
				{
					this_0 = tsd;
					tree_ = t;
				}

				public override void keyPressed(KeyEvent e)
				{
					// stateMask is compared for exact equality, so Ctrl combined with another
					// modifier falls to the default branch.
					switch (e.stateMask)
					{
					// Ctrl+Space clears the tree selection.
					case SWT.CTRL:
						switch (e.keyCode)
						{
						case 32:
							tree_.deselectAll();
							break;
						}
						break;
					default:
						// With no Ctrl, only Enter adds the selected term; every other key returns
						// without action.
						switch (e.keyCode)
						{
						case SWT.CR:
							break;
						default:
							return;
						}
						this_0.selectTerm();
						break;
					}
				}
			}

			internal class MouseAdapterAnonymousInnerClassHelper : MouseAdapter
			{
				internal TermSetDialog this_0;

				internal MouseAdapterAnonymousInnerClassHelper(TermSetDialog tsd)
				{
					this_0 = tsd;
				}

				/// <summary>
				/// A double-click adds the selected term, with the same checks as the Select
				/// button.
				/// </summary>
				public override void mouseDoubleClick(MouseEvent e)
				{
					this_0.selectTerm();
				}
			}

			internal class TermSetDialogAnonymousInnerClassHelper : java.lang.Object, java.lang.Runnable
			{
				internal TermSetDialog this_0;

				private Tree tree_;

				internal TermSetDialogAnonymousInnerClassHelper(TermSetDialog tsd, Tree t)
				{
					this_0 = tsd;
					tree_ = t;
				}

				public virtual void run()
				{
					if (!tree_.isDisposed())
					{
						tree_.setFocus();
					}
				}
			}

			internal class AnonymousStyle : TextWithSuggestedList.Style
			{
				internal TermSetDialog this_0;

				internal AnonymousStyle(TermSetDialog tsd)
				{
					this_0 = tsd;
				}

				/// <summary>
				/// Text style bits passed to the suggested list's text control.
				/// </summary>
				public override int getTextStyle()
				{
					return 2048;
				}
			}

			/// <summary>
			/// Adds a new term with the typed name under the given parent term. A null parent sends
			/// a null parent id.
			/// </summary>
			internal class UIOperationBaseAnonymousInnerClassHelper : UIOperationBase
			{
				private ITerm[] _newTerms;

				internal TermSetDialog this_0;

				private ITerm term_;

				private string textValue_;

				private Text text_;

				internal UIOperationBaseAnonymousInnerClassHelper(TermSetDialog tsd, string operationName, ITerm it, string str, Text t
					)
					: base(operationName)
				{
					this_0 = tsd;
					term_ = it;
					textValue_ = str;
					text_ = t;
					_newTerms = null;
				}

				protected internal override void run()
				{
					_newTerms = this_0._desc.addTerms((term_ == null) ? null : term_.getTermId(), textValue_);
				}

				/// <summary>
				/// finish runs first so the tree is reloaded with the new term before showItem
				/// looks for it. A null or empty result only closes the editor. Otherwise the first
				/// returned term is revealed and added to the selection.
				/// </summary>
				protected internal override void onUIFinally()
				{
					this_0.finish(term_, text_);
					if (JColl.isNullOrEmpty(_newTerms))
					{
						return;
					}
					ITerm term = (ITerm)_newTerms[0];
					this_0.showItem(term);
					this_0._suggestedList.selectItem(term);
				}
			}

			internal class FocusAdapterAnonymousInnerClassHelper : FocusAdapter
			{
				internal TermSetDialog this_0;

				private ICustomTerm term_;

				private TreeItem item_;

				private Text text_;

				internal FocusAdapterAnonymousInnerClassHelper(TermSetDialog tsd, ICustomTerm ict, TreeItem ti, Text t)
				{
					this_0 = tsd;
					term_ = ict;
					item_ = ti;
					text_ = t;
				}

				/// <summary>
				/// Clicking away from the inline editor commits the typed name just as Enter does.
				/// </summary>
				public override void focusLost(FocusEvent @event)
				{
					this_0.updateText(term_, item_, text_);
				}
			}

			internal class KeyAdapterAnonymousInnerClassHelper2 : KeyAdapter
			{
				internal TermSetDialog this_0;

				private ICustomTerm term_;

				private TreeItem item_;

				private Text text_;

				internal KeyAdapterAnonymousInnerClassHelper2(TermSetDialog tsd, ICustomTerm ict, TreeItem ti, Text t)
				{
					this_0 = tsd;
					term_ = ict;
					item_ = ti;
					text_ = t;
				}

				public override void keyPressed(KeyEvent @event)
				{
					char c = @event.character;
					// Enter commits the name and Escape discards the edit without creating
					// anything.
					if (c == '\r')
					{
						this_0.updateText(term_, item_, text_);
					}
					else if (c == SWT.ESC)
					{
						this_0.stopEditing(term_, text_);
					}
				}
			}

			internal class TraverseListenerAnonymousInnerClassHelper : java.lang.Object, TraverseListener, org.eclipse.swt.@internal.SWTEventListener, java.util.EventListener
			{
				internal TermSetDialog this_0;

				private ICustomTerm term_;

				private Text text_;

				internal TraverseListenerAnonymousInnerClassHelper(TermSetDialog tsd, ICustomTerm ict, Text t)
				{
					this_0 = tsd;
					term_ = ict;
					text_ = t;
				}

				public virtual void keyTraversed(TraverseEvent e)
				{
					switch (e.detail)
					{
					// TRAVERSE_ESCAPE cancels the edit as the Escape key does,
					// so the dialog does not close on it.
					case SWT.TRAVERSE_ESCAPE:
						this_0.stopEditing(term_, text_);
						break;
					}
				}
			}
		}
	}
}
