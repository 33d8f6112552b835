/*
 * Shows a JFace message dialog whose button labels are split into plain push buttons and prefixed
 * check-box or radio entries; the toggles are built under the message, and an optional block of
 * hyperlink text opens in a workbench browser when clicked. The constructor stores an optional
 * button-id map, the return code for closing by the window's close control, and the link list.
 * createMessageArea then sizes the message label, builds the toggles through createChoiceButtons
 * and rewrites the button labels so the base class makes push buttons only for the rest. close
 * copies the toggle selections into an array before clearing the widget list, so getToggleState
 * still answers afterwards. A static hook, swapped with setDialogMessageHook, is notified through
 * a delayed asynchronous task queued by open.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.runtime;
using java.lang;
using java.net;
using java.util;
using java.util.logging;
using org.eclipse.jface.dialogs;
using org.eclipse.jface.layout;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.ui;
using org.eclipse.ui.browser;
using org.eclipse.ui.forms.widgets;

namespace com.daltedor.common
{
	public class ImprovedMessageDialog : MessageDialog
	{
		/// <summary>
		/// Shared by all instances. open checks it before queuing a notification, and OpenNotifier
		/// reads it again when it runs, so whichever hook is current at that moment is called.
		/// </summary>
		private static IDialogMessageHook dialogHook;

		/// <summary>Only makes sure the class is initialized (IKVM emits the call before first use).</summary>
		public static void ClassInit()
		{
		}

		/// <summary>
		/// A button label starting with this prefix becomes a check box captioned with the rest of
		/// the label, e.g. "ImprovedMessageDialog.CheckBox:Remember" gives a check box reading
		/// "Remember".
		/// </summary>
		public const string MSGDLG_CHECKBOX_PREFIX = "ImprovedMessageDialog.CheckBox:";

		/// <summary>
		/// Same as the check-box prefix, but the label becomes a radio button.
		/// </summary>
		public const string MSGDLG_RADIO_PREFIX = "ImprovedMessageDialog.RadioButton:";

		private const string PREFIX = "ImprovedMessageDialog.";

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Logger Log;

		/// <summary>
		/// Lower bound for the message label's width hint, the result of JUIUtil.scale(140) set in
		/// the static constructor.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static int MIN_DIALOG_WIDTH_IN_PIXELS;

		/// <summary>
		/// Upper bound for the message label's width hint, from JUIUtil.scale(500).
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static int MAX_DIALOG_WIDTH_IN_PIXELS;

		/// <summary>
		/// Horizontal indent given to the message label, each toggle button and the hyperlink.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static int INDENT_IN_PIXELS;

		/// <summary>
		/// Return code used when the shell is closed by its window close control rather than by a
		/// button; see handleShellCloseEvent.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int _closeChoice;

		/// <summary>
		/// Optional map from the index that the base class assigns a push button to the id passed
		/// on to it. When non-null, the constructor requires it to be as long as the full label
		/// array.
		/// </summary>
		internal int[] _dialogButtonsIds;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/List<Lorg/eclipse/swt/widgets/Button;>;")]
		private java.util.List _toggleButtons;

		/// <summary>
		/// Null until close runs. Afterwards it holds each toggle's selection in the same order as
		/// _toggleButtons.
		/// </summary>
		private bool[] _afterCloseToggleState;

		/// <summary>
		/// Each entry becomes one line of the single Hyperlink's text.
		/// </summary>
		private string[] _hyperLinks;

		[SpecialName]
		private static CallerID callerID;

		/// <summary>
		/// Creates one check box or radio button for each prefixed label, in list order, and
		/// appends each to _toggleButtons. With usePlaceHolder, an empty label first takes a grid
		/// cell so that the button lands in the following one, and the button is indented.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			91,
			65,
			67,
			121,
			131,
			104,
			110,
			115,
			101,
			113,
			243,
			70,
			104,
			100,
			106,
			109,
			170,
			119,
			109,
			111,
			106,
			100,
			111,
			234,
			37,
			236,
			93
		})]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;Lorg/eclipse/swt/widgets/Composite;Z)V")]
		protected internal virtual void createChoiceButtons(java.util.List buttons, Composite composite, bool usePlaceHolder)
		{
			Iterator iterator = buttons.iterator();
			while (iterator.hasNext())
			{
				string buttonLabel = (string)iterator.next();
				bool isCheckBox = false;
				string caption;
				// The check-box prefix is tested first, with an ordinal comparison, so letter case
				// and culture never change the match.
				if (buttonLabel.StartsWith(MSGDLG_CHECKBOX_PREFIX, StringComparison.Ordinal))
				{
					caption = buttonLabel.Substring(MSGDLG_CHECKBOX_PREFIX.Length);
					isCheckBox = true;
				}
				else if (buttonLabel.StartsWith(MSGDLG_RADIO_PREFIX, StringComparison.Ordinal))
				{
					caption = buttonLabel.Substring(MSGDLG_RADIO_PREFIX.Length);
				}
				else
				{
					// Labels with neither prefix create no widget.
					continue;
				}
				// A fresh factory for each label, so the indent added for one button does not
				// carry into the next row's placeholder.
				GridDataFactory gridDataFactory = GridDataFactory.fillDefaults();
				if (usePlaceHolder)
				{
					Label label = new Label(composite, SWT.NONE);
					label.setText("");
					gridDataFactory.applyTo(label);
				}
				// Under SWT's default behaviour, radio buttons sharing this composite act as one
				// group, with only one selected at a time.
				Button button = new Button(composite, isCheckBox ? SWT.CHECK : SWT.RADIO);
				this._toggleButtons.add(button);
				button.setText(caption);
				if (usePlaceHolder)
				{
					// The indent is added only after the placeholder has been laid out, so it
					// moves the button alone.
					gridDataFactory.indent(ImprovedMessageDialog.INDENT_IN_PIXELS, 0);
				}
				gridDataFactory.applyTo(button);
			}
		}

		/// <summary>
		/// Runs once before first use. It starts with no hook, names the logger after the class's
		/// Java name, and fixes the three pixel sizes through JUIUtil.scale.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			133,
			103,
			231,
			70,
			154,
			112,
			112,
			237,
			52
		})]
		static ImprovedMessageDialog()
		{
			ImprovedMessageDialog.dialogHook = null;
			ImprovedMessageDialog.Log = Logger.getLogger(ClassLiteral<ImprovedMessageDialog>.Value.getName(), ImprovedMessageDialog.getCallerID());
			ImprovedMessageDialog.MIN_DIALOG_WIDTH_IN_PIXELS = JUIUtil.scale(140);
			ImprovedMessageDialog.MAX_DIALOG_WIDTH_IN_PIXELS = JUIUtil.scale(500);
			ImprovedMessageDialog.INDENT_IN_PIXELS = JUIUtil.scale(10);
		}

		[LineNumberTable(new byte[]
		{
			159,
			127,
			66,
			112,
			106,
			105,
			121,
			113,
			105,
			105,
			116
		})]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ImprovedMessageDialog(Shell parentShell, string dialogTitle, Image dialogTitleImage, string dialogMessage, int dialogImageType, string[] dialogButtonLabels, int[] dialogButtonsIds, string[] hyperLinks, int defaultIndex, int closeChoice) : base(parentShell, dialogTitle, dialogTitleImage, ImprovedMessageDialog.fixMessageString(dialogMessage), dialogImageType, dialogButtonLabels, defaultIndex)
		{
			this._dialogButtonsIds = dialogButtonsIds;
			// A null id array or a null label array skips the length check.
			if (this._dialogButtonsIds != null && dialogButtonLabels != null && this._dialogButtonsIds.Length != dialogButtonLabels.Length)
			{
				string text = "Optional dialogButtonsIds array must supply id for each button";
				throw new IllegalArgumentException(text);
			}
			this._closeChoice = closeChoice;
			this._hyperLinks = hyperLinks;
			// The size given here is only the list's starting capacity; createChoiceButtons fills
			// it.
			this._toggleButtons = new ArrayList(dialogButtonLabels.Length);
		}

		/// <summary>
		/// Sets every margin and spacing of the base dialog area's GridLayout to JUIUtil.scale(5).
		/// The casts rely on the base returning a Composite with a GridLayout.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			122,
			66,
			110,
			109,
			127,
			15
		})]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override Control createDialogArea(Composite parent)
		{
			Composite composite = (Composite)base.createDialogArea(parent);
			GridLayout gridLayout = (GridLayout)composite.getLayout();
			int spacing = JUIUtil.scale(5);
			gridLayout.marginWidth = spacing;
			gridLayout.marginHeight = spacing;
			gridLayout.horizontalSpacing = spacing;
			gridLayout.verticalSpacing = spacing;
			return composite;
		}

		/// <summary>
		/// JUIUtil.openHelper runs first. When a hook is set, the notifier is queued with a delay
		/// argument of 100 before base.open, because a blocking base.open runs the event loop and
		/// returns only after the dialog closes.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			121,
			162,
			103,
			104,
			111
		})]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int open()
		{
			JUIUtil.openHelper(this);
			if (ImprovedMessageDialog.dialogHook != null)
			{
				JUIUtil.asyncExec(100L, new ImprovedMessageDialog.OpenNotifier(this));
			}
			return base.open();
		}

		/// <summary>
		/// Replaces the static hook and returns the previous one, so a caller can put it back
		/// later. Passing null stops notification for later opens.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			118,
			130,
			103,
			103
		})]
		public static IDialogMessageHook setDialogMessageHook(IDialogMessageHook hook)
		{
			IDialogMessageHook result = ImprovedMessageDialog.dialogHook;
			ImprovedMessageDialog.dialogHook = hook;
			return result;
		}

		/// <summary>
		/// The selections must be copied before base.close, which disposes the widgets. After this,
		/// getToggleState reads the copy, while the methods that index into _toggleButtons find it
		/// empty.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			116,
			98,
			119,
			101,
			63,
			0,
			147,
			108
		})]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool close()
		{
			this._afterCloseToggleState = new bool[this._toggleButtons.size()];
			for (int i = 0; i < this._toggleButtons.size(); i++)
			{
				this._afterCloseToggleState[i] = ((Button)this._toggleButtons.get(i)).getSelection();
			}
			this._toggleButtons.clear();
			return base.close();
		}

		/// <summary>
		/// The base handling sets the return code to CANCEL and closes the dialog. Setting the code
		/// afterwards makes open return _closeChoice instead.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			114,
			130,
			103,
			111
		})]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void handleShellCloseEvent()
		{
			base.handleShellCloseEvent();
			this.setReturnCode(this._closeChoice);
		}

		/// <summary>
		/// Lets outside callers reach the protected setReturnCode.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			112,
			66,
			106
		})]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setDialogReturnCode(int returnCode)
		{
			this.setReturnCode(returnCode);
		}

		/// <summary>
		/// Third cap on the message width hint in createMessageArea. int.MaxValue leaves only the
		/// maximum-width bound in force, and subclasses may return less.
		/// </summary>
		[LineNumberTable(125)]
		protected internal virtual int messageLabelMaxWidth()
		{
			return int.MaxValue;
		}

		[LineNumberTable(new byte[]
		{
			159,
			110,
			130,
			105,
			204,
			135,
			122,
			127,
			3,
			110,
			106,
			114,
			106,
			237,
			69,
			104,
			111,
			111,
			116,
			125,
			141,
			235,
			60,
			237,
			71,
			107,
			127,
			0,
			108,
			104,
			106,
			109,
			138,
			106,
			104,
			121,
			63,
			6,
			173,
			106,
			116,
			111,
			107,
			138,
			240,
			80,
			105,
			110,
			115,
			191,
			8
		})]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override Control createMessageArea(Composite composite)
		{
			Control control = base.createMessageArea(composite);
			if (this.messageLabel != null)
			{
				GridDataFactory gridDataFactory = GridDataFactory.fillDefaults();
				// The natural width plus the indent is clamped between the minimum and maximum
				// bounds, then capped by messageLabelMaxWidth. With bounds of 140 and 500: a
				// 300-pixel message gives 310, which is kept; 40 gives 50, raised to 140; 800
				// gives 810, cut to 500.
				int val = this.messageLabel.computeSize(SWT.DEFAULT, SWT.DEFAULT).x + ImprovedMessageDialog.INDENT_IN_PIXELS;
				val = java.lang.Math.min(java.lang.Math.min(java.lang.Math.max(val, ImprovedMessageDialog.MIN_DIALOG_WIDTH_IN_PIXELS), ImprovedMessageDialog.MAX_DIALOG_WIDTH_IN_PIXELS), this.messageLabelMaxWidth());
				gridDataFactory.indent(ImprovedMessageDialog.INDENT_IN_PIXELS, 0);
				gridDataFactory.grab(true, false);
				gridDataFactory.align(SWT.LEFT, SWT.CENTER);
				gridDataFactory.hint(val, SWT.DEFAULT);
				gridDataFactory.applyTo(this.messageLabel);
			}
			// Partitions the labels into toggles (arrayList2) and push buttons (arrayList),
			// keeping the original order within each group.
			ArrayList arrayList = new ArrayList(this.getButtonLabels().Length);
			ArrayList arrayList2 = new ArrayList(this.getButtonLabels().Length);
			string[] buttonLabels = this.getButtonLabels();
			for (int i = 0; i < buttonLabels.Length; i++)
			{
				string text = buttonLabels[i];
				if (text.StartsWith(MSGDLG_CHECKBOX_PREFIX, StringComparison.Ordinal) || text.StartsWith(MSGDLG_RADIO_PREFIX, StringComparison.Ordinal))
				{
					arrayList2.add(text);
				}
				else
				{
					arrayList.add(text);
				}
			}
			// Toggles are created right after the message label and before any hyperlink, which
			// fixes their order in the grid.
			this.createChoiceButtons(arrayList2, composite, true);
			// The base class later makes push buttons from getButtonLabels, so only the plain
			// labels remain. Button indices, and so lookups in _dialogButtonsIds, count only
			// these.
			this.setButtonLabels((string[])arrayList.toArray(new string[arrayList.size()]));
			// A placeholder label fills the first cell, then a single Hyperlink carries every
			// link, each followed by JTextUtil.NewLine.
			if (this._hyperLinks != null)
			{
				GridDataFactory gridDataFactory2 = GridDataFactory.fillDefaults();
				Label label = new Label(composite, SWT.NONE);
				label.setText("");
				gridDataFactory2.applyTo(label);
				Hyperlink hyperlink = new Hyperlink(composite, SWT.NONE);
				string linksText = "";
				string[] hyperLinks = this._hyperLinks;
				for (int j = 0; j < hyperLinks.Length; j++)
				{
					string link = hyperLinks[j];
					// For example, links {"a","b"} give the text "a", NewLine, "b", NewLine.
					linksText = new StringBuilder().append(linksText).append(link).append(JTextUtil.NewLine).toString();
				}
				hyperlink.setText(linksText);
				hyperlink.setForeground(Display.getDefault().getSystemColor(SWT.COLOR_BLUE));
				gridDataFactory2.indent(ImprovedMessageDialog.INDENT_IN_PIXELS, 0);
				gridDataFactory2.grab(true, false);
				gridDataFactory2.applyTo(hyperlink);
				// The click handler uses the Hyperlink's whole text as the URL.
				hyperlink.addMouseListener(new ImprovedMessageDialog.HyperlinkMouseListener(this, hyperlink));
			}
			// Fixes the image column's width hint and minimum width to the image width plus 5
			// pixels.
			if (this.imageLabel != null)
			{
				Image image = this.imageLabel.getImage();
				GridData gridData = (GridData)this.imageLabel.getLayoutData();
				int width = image.getBounds().width + 5;
				gridData.widthHint = width;
				gridData.minimumWidth = width;
			}
			return control;
		}

		/// <summary>
		/// Without an id map, the base index is kept. With one, the index is looked up, so the
		/// mapped id becomes the return code when that button is pressed.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			83,
			97,
			68
		})]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override Button createButton(Composite parent, int id, string label, bool defaultButton)
		{
			return base.createButton(parent, (this._dialogButtonsIds == null) ? id : this._dialogButtonsIds[id], label, defaultButton);
		}

		/// <summary>
		/// Builds the contents through the base class, then clears the shell's window icon.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			82,
			130,
			142,
			109
		})]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override Control createContents(Composite parent)
		{
			Composite composite = (Composite)base.createContents(parent);
			composite.getShell().setImage(null);
			return composite;
		}

		/// <summary>
		/// Before close, this reads the live widget at index ind. After close, it reads the
		/// snapshot taken in close.
		/// </summary>
		[LineNumberTable(255)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool getToggleState(int ind)
		{
			return (this._afterCloseToggleState == null) ? ((Button)this._toggleButtons.get(ind)).getSelection() : this._afterCloseToggleState[ind];
		}

		/// <summary>
		/// Works through getToggleButton, so it needs the toggle widgets still in place, before
		/// close.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			77,
			65,
			67,
			112
		})]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setToggleState(int ind, bool value)
		{
			this.getToggleButton(ind).setSelection(value);
		}

		/// <summary>
		/// Like setToggleState, this works through getToggleButton, so it needs the widgets present
		/// before close.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			76,
			97,
			67,
			112
		})]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setToggleEnabled(int ind, bool value)
		{
			this.getToggleButton(ind).setEnabled(value);
		}

		/// <summary>
		/// ind is the toggle's position in creation order, counting check boxes and radio buttons
		/// together.
		/// </summary>
		[LineNumberTable(250)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual Button getToggleButton(int ind)
		{
			return (Button)this._toggleButtons.get(ind);
		}

		/// <summary>
		/// Applied to the message before the base constructor receives it.
		/// </summary>
		[LineNumberTable(75)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static string fixMessageString(string str)
		{
			return JTextUtil.escapeUI(str);
		}

		/// <summary>
		/// Creates the CallerIdImpl on the first call and returns that same instance on later
		/// calls.
		/// </summary>
		internal static CallerID getCallerID()
		{
			if (ImprovedMessageDialog.callerID == null)
			{
				ImprovedMessageDialog.callerID = new ImprovedMessageDialog.CallerIdImpl();
			}
			return ImprovedMessageDialog.callerID;
		}

		/// <summary>
		/// Runnable queued by open; when it runs, it passes the dialog to the current hook's
		/// onDialogOpen.
		/// </summary>
		[SpecialName]
		[EnclosingMethod(null, "open", "()I")]
		internal class OpenNotifier : java.lang.Object, Runnable
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal ImprovedMessageDialog dialog;

			[LineNumberTable(new byte[]
			{
				159,
				142,
				98,
				232,
				160,
				88
			})]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal OpenNotifier(ImprovedMessageDialog imd)
			{
				this.dialog = imd;
			}

			[LineNumberTable(89)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public virtual void run()
			{
				ImprovedMessageDialog.dialogHook.onDialogOpen(this.dialog);
			}
		}

		/// <summary>
		/// On mouse-up, it opens the link's text in a browser created by the workbench browser
		/// support with the id "InternalBrowser".
		/// </summary>
		[SpecialName]
		[EnclosingMethod(null, "createMessageArea", "(Lorg.eclipse.swt.widgets.Composite;)Lorg.eclipse.swt.widgets.Control;")]
		internal class HyperlinkMouseListener : MouseAdapter
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal ImprovedMessageDialog dialog;

			[Modifiers(Modifiers.Synthetic | Modifiers.Final | Modifiers.Private)]
			private Hyperlink link;

			[LineNumberTable(new byte[]
			{
				159,
				142,
				98,
				239,
				160,
				176
			})]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal HyperlinkMouseListener(ImprovedMessageDialog imd, Hyperlink h)
			{
				this.dialog = imd;
				this.link = h;
			}

			[LineNumberTable(new byte[]
			{
				159,
				98,
				162,
				109,
				100,
				130,
				118,
				104,
				156,
				99,
				159,
				7
			})]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override void mouseUp(MouseEvent e)
			{
				string text = this.link.getText();
				// A null text opens nothing.
				if (text != null)
				{
					try
					{
						IWebBrowser webBrowser = PlatformUI.getWorkbench().getBrowserSupport().createBrowser("InternalBrowser");
						URL url = new URL(text);
						webBrowser.openURL(url);
					}
					catch (System.Exception ex)
					{
						// Any failure, such as a malformed URL or a browser error, is logged at
						// SEVERE with the text and message and is not rethrown.
						ImprovedMessageDialog.Log.log(Level.SEVERE, JTextUtil.format("Failed opening browser at: {0}. {1}", new object[]
						{
							text,
							ex.Message
						}), ex);
					}
				}
			}
		}

		/// <summary>
		/// Concrete CallerID instance handed out by getCallerID.
		/// </summary>
		private sealed class CallerIdImpl : CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
