/*
 * Renders and edits a person-or-group field value in the sidebar properties form. toString joins
 * the non-empty user names with semicolons. createValueControlImpl shows one principal as a single
 * link and several as links in a vertically scrolling panel, and falls back to the base control
 * when the value has none. A link gets a click action only in read-only mode with the social
 * server cached, the social tab enabled and an email, or a social-site account name. That action
 * closes the form view and calls displayBizcard on the sidebar part for that user.
 */
using Obvaro.SDK;
using System;
using java.lang;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.ui.widgets;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.properties.form;
using com.daltedor.sharepoint.sidebar.social;

using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.accessibility;
using org.eclipse.swt.events;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.properties {

/// <summary>
/// String value of group or person
/// </summary>
public class PersonOrGroupPropertyDescriptor : FieldPropertyDescriptor {
	/// <summary>
	/// Empty names are skipped and a separator is added only once the buffer already holds text, so
	/// names {"Ann", "", "Bo"} give "Ann;Bo", and a null or empty array gives "".
	/// </summary>
	public static string toString(PersonOrGroupValue value) {
		string[] names = value.getUserNames();
		if (JColl.isNullOrEmpty(names))
			return "";
		StringBuffer sb = new StringBuffer();
		foreach (string name in names) {
			if (JTextUtil.notEmpty(name)) {
				if (sb.length() != 0) sb.append(';');
				sb.append(name);
			}
		}

		// Trim only strips whitespace around the whole joined string, not around each name.
		return sb.toString().Trim();
	}

	/// <summary>
	/// When any social condition fails, personLinkListener stays null and the plain helper link is
	/// created without an action; the awareness control is used only when it is available, a
	/// listener exists and the display name is non-empty.
	/// </summary>
	private Control createPersonLink(Composite parent, UserInfo userInfo, PropertiesFormModel.View view) {
		Runnable personLinkListener = null;
		// Because && binds tighter than ||, the account-name test counts only together with
		// fromSocialSite, while a non-empty email is enough alone.
		if (view.getModel().getMode().isReadOnly() &&
			UserProfileHelper.isSocialServerCached() &&
			com.daltedor.configurations.SocialConfiguration.EnableSocialTab.isTrue() &&
			(JTextUtil.notEmpty(userInfo.getEmail()) ||
			UserProfileHelper.fromSocialSite(userInfo) && JTextUtil.notEmpty(userInfo.getAccountName()))) {
			personLinkListener = new implRunnable(this, view, userInfo);
		}
		if (AwarenessControl.isAvailable() && personLinkListener != null && JTextUtil.notEmpty(userInfo.getDisplayName()))
			return AwarenessControl.createAwarenessControl(parent, userInfo, userInfo.getDisplayName(), false, true, personLinkListener);
		return AwarenessControl.createBCLinkHelper(parent, userInfo.getDisplayName(), true, personLinkListener);
	}

	public PersonOrGroupPropertyDescriptor(BasePropertyUIItem owner) :
		base(owner) {
	}

	protected internal override CellEditor createPropertyEditorImpl(Composite parent) {
		// The cell editor gets the owner, display name and field, and it receives the validator
		// only when one is set.
		PersonOrGroupCellEditor editor = new PersonOrGroupCellEditor(getOwner(), parent, SWT.NONE, getDisplayName(), getField());
		if (getValidator() != null) {
			editor.setValidator(getValidator());
		}
		return editor;
	}

	protected internal override bool getAddValueToAccessible(Control source) {
		return true;
	}

	protected internal override Control createValueControlImpl(Composite parent, object objVal, PropertiesFormModel.View view) {
		PersonOrGroupValue fv = (PersonOrGroupValue)objVal;
		if (fv.hasValue()) {
			UserInfo[] userInfoArray = fv.getPrincipals();
			if (userInfoArray.Length == 1) {
				return createPersonLink(parent, fv.getPrincipals()[0], view);
			} else {
				// Each principal becomes one link stacked by the FillLayout, and the scroll
				// increment is one text line high.
				ScrolledPanel sp = new ScrolledPanel(parent, SWT.V_SCROLL);
				sp.getVerticalBar().setIncrement(JUIUtil.getTextHeight(sp));
				sp.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
				sp.setLayout(new FillLayout(SWT.VERTICAL));
				foreach (UserInfo ui in userInfoArray) {
					createPersonLink(sp, ui, view);
				}
				// Only the first link is a tab stop and carries this descriptor as accessible
				// listener, so keyboard and accessibility tools reach the list through it.
				Control control = sp.getChildren()[0];
				control.getAccessible().addAccessibleListener(this);
				sp.setTabList(new Control[] { control });

				// The outer scrolled composite is returned rather than the inner panel, so the
				// caller lays out the scrolling container.
				return sp.getScrolledComposite();
			}
		}
		return base.createValueControlImpl(parent, fv, view);
	}

	/// <summary>
	/// Holds the view and user captured for one link, so each link opens its own user.
	/// </summary>
	internal class implRunnable : java.lang.Object, Runnable {
		internal PersonOrGroupPropertyDescriptor owner;
		private PropertiesFormModel.View view;
		private UserInfo ui;

		internal implRunnable(PersonOrGroupPropertyDescriptor pogpd, PropertiesFormModel.View pfmv, UserInfo ui) {
			owner = pogpd;
			view = pfmv;
			this.ui = ui;
		}

		public virtual void run() {
			// The view is closed first, then the sidebar part is taken from it to show the
			// selected user.
			view.close(null);
			SideBarViewPart sidebarViewPart = view.getSidebarViewPart();
			sidebarViewPart.displayBizcard(new UserSelectionInfo(ui));
		}
	}
}
}
