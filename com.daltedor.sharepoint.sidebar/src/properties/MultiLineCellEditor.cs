/*
 * Cell editor for long text properties. It shows the value as plain text, HTML-converted for rich
 * text or UI-escaped otherwise. When opened, it uses the CKEditor dialog if that dialog is
 * supported and falls back to MultiLineDialog. It returns null when the edit produced nothing to
 * change.
 */
using com.daltedor.common;
using IKVM.Attributes;
using org.eclipse.jface.window;
using org.eclipse.swt;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.properties
{
	public class MultiLineCellEditor : BaseDialogEditor
	{
		internal string _propertyName;

		/// <summary>
		/// Selects HTML-to-text conversion in doSetValue and the rich editor in openDialogBox.
		/// </summary>
		internal bool _isRichText;

		internal bool _isEnhancedRichText;

		/// <summary>
		/// In append mode, both dialogs start empty, so the user types only the text to add.
		/// </summary>
		internal bool _isAppendMode;

		[LineNumberTable(new byte[]
		{
			159,
			135,
			161,
			74,
			108,
			105,
			104,
			104,
			104
		})]
		public MultiLineCellEditor(BasePropertyUIItem owner, Composite parent, int style, string displayName, bool isRichText, bool isEnhancedRichText, bool isAppendMode) : base(owner, parent, style)
		{
			this._propertyName = displayName;
			this._isRichText = isRichText;
			this._isEnhancedRichText = isEnhancedRichText;
			this._isAppendMode = isAppendMode;
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
			66,
			104,
			100,
			105,
			148,
			148
		})]
		protected internal override void doSetValue(object value)
		{
			base.doSetValue(value);
			if (value != null)
			{
				if (this._isRichText)
				{
					// Rich text is stored as HTML, so the cell shows a plain-text rendering of it.
					this.updateContents(JTextUtil.htmlToText(java.lang.Object.instancehelper_toString(value)));
				}
				else
				{
					this.updateContents(JTextUtil.escapeUI(java.lang.Object.instancehelper_toString(value)));
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			130,
			162,
			99,
			99,
			114,
			159,
			8,
			108,
			127,
			53,
			106,
			117,
			195,
			100,
			127,
			22,
			208,
			127,
			3,
			99
		})]
		protected internal override object openDialogBox(Control cellEditorWindow)
		{
			int editorShown = 0;
			string result = null;
			string currentValue = (string)((object)this.getValue());
			currentValue = JTextUtil.nullToEmpty(currentValue);
			// Image paths in the current value are adjusted against the root site's access URL,
			// with its trailing slash removed, before being given to the rich editor.
			string path = JWebUtil.fixImagePath(currentValue, JFileUtil.removeTrailingSlash(this.getOwner().getItem().getSite().getRootSite().getAccessUrl()));
			if (this._isRichText)
			{
				CkEditorDialog ckEditorDialog = new CkEditorDialog(this._owner.getSideBarViewPart(), this._owner.getSideBarViewPart().getDialogsShell(), this._propertyName, (!this._isAppendMode) ? path : "", this._isEnhancedRichText, this.getOwner().getItem().getSite());
				// If the rich text editor is not supported, editorShown stays 0 and the plain text dialog
				// below is used instead.
				if (ckEditorDialog.isSupported())
				{
					// Cancel yields null, which passes through as the result.
					result = ((ckEditorDialog.open() == Window.OK) ? ckEditorDialog.getOutput() : null);
					editorShown = 1;
				}
			}
			if (editorShown == 0)
			{
				MultiLineDialog multiLineDialog = new MultiLineDialog(this.getShellForEditorDialog(cellEditorWindow), this._propertyName, (!this._isAppendMode) ? currentValue : "", this.getOwner().getValidator());
				result = (string)base.getValue(multiLineDialog, null);
			}
			if (result != null)
			{
				// An empty append adds nothing, so null is returned.
				if (this._isAppendMode && java.lang.String.instancehelper_isEmpty(result))
				{
					return null;
				}
				// Output identical to the text the rich editor was given means nothing changed, so
				// null is returned; for example, an unchanged value "abc" with no image paths to
				// adjust gives "abc" == "abc" and returns null.
				if (java.lang.String.instancehelper_equals(JTextUtil.nullToEmpty(path), result))
				{
					return null;
				}
			}
			return result;
		}
	}
}
