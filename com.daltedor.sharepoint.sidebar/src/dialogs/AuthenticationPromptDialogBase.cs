/*
 * Provides a base dialog that edits a copy of credentials held in an IAuthentication object.
 * createDialogArea builds an Authentication form, prefills it from the caller's object and
 * attaches listeners that recheck the OK button on every username edit or auth-method change.
 * createContents then sets the initial OK state, which needs the button bar to exist already. On
 * OK, the subclass-overridable validate decides whether acceptInput copies the form's values back
 * into the caller's object and the dialog closes. Subclasses supply the title, the label area and
 * an integrated-security flag.
 */
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.utils;
using IKVM.Attributes;
using ikvm.extensions;
using java.lang;
using java.util;
using java.util.logging;
using org.eclipse.jface.dialogs;
using org.eclipse.swt;
using org.eclipse.swt.@internal;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.ui.views.markers;
using System;
using System.Runtime.CompilerServices;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
    public abstract class AuthenticationPromptDialogBase : org.eclipse.jface.dialogs.Dialog
    {
        /// <summary>
        /// The caller's credential object; it is read to prefill the form and written back only
        /// when OK succeeds.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private IAuthentication _documentSiteAuthentication;
        /// <summary>
        /// The form control created in createDialogArea; every method that reads it assumes the
        /// dialog area has been built.
        /// </summary>
        private Authentication _authentication;

        private static ikvm.@internal.CallerID callerId;

        /// <summary>
        /// Subclasses supply the title, the content above the credential form and whether
        /// integrated security is supported.
        /// </summary>
        protected internal abstract string getTitle();
        protected internal abstract void createLabelArea(Composite c);
        public abstract bool supportIntegratedSecurity();

        /// <summary>
        /// Button 0 is the JFace OK button, which must exist, so this only runs from createContents
        /// after the buttons are built or from the form's listeners.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 121, 98, 117
        })]
        private void enableOk()
        {
            ((Control)(object)getButton(0)).setEnabled(validateOk());
        }

        [LineNumberTable(new byte[]
        {
            159, 120, 98, 117, 38
        })]
        protected internal virtual bool validateOk()
        {
            // Blank means null or only whitespace, so "  " under custom authentication disables
            // OK, while integrated security allows an empty username.
            if (!_authentication.isIntegratedSecurity() && isTextEmpty(_authentication.getUsername()))
            {
                return false;
            }

            return true;
        }

        [LineNumberTable(95)]
        protected internal virtual bool isTextEmpty(string txt)
        {
            return txt == null || java.lang.String.instancehelper_equals(java.lang.String.instancehelper_trim(txt), "");
        }

        [LineNumberTable(121)]
        protected internal virtual bool validate(string username, string password)
        {
            // The default accepts everything; subclasses override it to keep the dialog open when
            // the credentials are rejected.
            return true;
        }

        [LineNumberTable(new byte[]
        {
            159, 114, 162, 119, 119, 121
        })]
        protected internal virtual void acceptInput()
        {
            // Copies the form's values into the caller's object in place, which getAuthentication
            // then returns.
            _documentSiteAuthentication.setUsername(_authentication.getUsername());
            _documentSiteAuthentication.setPassword(_authentication.getPassword());
            _documentSiteAuthentication.setIntegratedSecurity(_authentication.isIntegratedSecurity());
        }

        [LineNumberTable(new byte[]
        {
             159, 135, 162, 106, 104
        })]
        public AuthenticationPromptDialogBase(Shell parentShell, IAuthentication authentication)
        : base(parentShell)
        {
            AuthenticationPromptDialogBase a = this;
            // Only the caller's object is kept; the form is built later in createDialogArea.
            _documentSiteAuthentication = authentication;
        }

        [LineNumberTable(new byte[]
        {
             159, 133, 66, 104, 109, 106
        })]
        protected internal override void configureShell(Shell newShell)
        {
            // The title comes from the subclass, and the shell icon is cleared.
            base.configureShell(newShell);
            ((Decorations)(object)newShell).setText(getTitle());
            ((Decorations)(object)newShell).setImage((Image)null);
        }

        [LineNumberTable(new byte[]
        {
             159, 131, 66, 110, 109, 110, 110, 142, 136, 159,
             20, 119, 119, 110, 142, 108, 110, 140, 242, 70,
             242, 70
        })]
        protected internal override Control createDialogArea(Composite parent)
        {
            Composite a = (Composite)(object)base.createDialogArea(parent);
            // The cast relies on the base dialog area using a GridLayout; margins and spacing are
            // scaled with JUIUtil.scale.
            GridLayout b = (GridLayout)(object)(a.getLayout());
            b.marginHeight = JUIUtil.scale(12);
            b.marginWidth = JUIUtil.scale(12);
            b.verticalSpacing = JUIUtil.scale(16);
            createLabelArea(a);

            AuthenticationPromptDialogBase c = this;
            Composite d = a;
            int e = 0;
            // The form is created with style 0 and a mnemonics manager whose logger is named after
            // the Authentication class.
            c._authentication = new Authentication(d, e, new MnemonicsManager(Logger.getLogger(ikvm.@internal.ClassLiteral<Authentication>.Value.getName(), getCallerId())), null, false);

            // The form is prefilled from the caller's object, with integrated or custom mode
            // chosen first and browser authentication applied afterwards.
            _authentication.setUsername(_documentSiteAuthentication.getUsername());
            _authentication.setPassword(_documentSiteAuthentication.getPassword());

            if (_documentSiteAuthentication.isIntegratedSecurity())
            {
                _authentication.setIntegratedSecurity();
            }
            else
            {
                _authentication.setCustomAuthentication();
            }

            if (_documentSiteAuthentication.isBrowserAuthentication())
            {
                _authentication.setBrowserAuthentication();
            }

            // Listeners are attached only after prefilling, so setup changes cannot call enableOk
            // before the OK button exists; after that, each username edit or auth-method change
            // rechecks it.
            _authentication.addUsernameModifyListener((ModifyListener)(object)new UsernameModifyListener(this));
            _authentication.addAuthMethodSelectionListener((SelectionListener)(object)new AuthMethodSelectionListener(this));
            return a;
        }

        [LineNumberTable(new byte[]
        {
             159, 123, 162, 105, 103
        })]
        protected internal override Control createContents(Composite parent)
        {
            Control a = base.createContents(parent);
            // This runs after base.createContents has built the dialog area and buttons, so OK
            // starts enabled or disabled to match the prefilled values.
            enableOk();
            return a;
        }

        [LineNumberTable(103)]
        public virtual IAuthentication getAuthentication()
        {
            // Returns the same object passed to the constructor, updated in place only if OK was
            // accepted.
            return _documentSiteAuthentication;
        }

        [LineNumberTable(new byte[]
        {
             159, 116, 162, 115, 38, 136, 103, 137
        })]
        protected internal sealed override void okPressed()
        {
            // Sealed so subclasses customise through validate and acceptInput; if validation
            // fails, nothing is copied, base.okPressed is not called, and the dialog stays open.
            if (validate(_authentication.getUsername(), _authentication.getPassword()))
            {
                acceptInput();
                base.okPressed();
            }
        }

        [Modifiers(Modifiers.Synthetic | Modifiers.Static)]
        [LineNumberTable(84)]
        internal static void callEnableOk(AuthenticationPromptDialogBase apdb)
        {
            // Lets the nested listener classes reach the private enableOk.
            apdb.enableOk();
        }

        internal static ikvm.@internal.CallerID getCallerId()
        {
            // Created on the first call and reused; here it feeds the Authentication form's
            // logger.
            if (callerId == null)
            {
                callerId = new AuthenticationCallerId();
            }

            return callerId;
        }

        [Implements(new[]
        {
            "org.eclipse.swt.events.ModifyListener"
        })]
        [EnclosingMethod(null, "createDialogArea", "(Lorg.eclipse.swt.widgets.Composite;)Lorg.eclipse.swt.widgets.Control;")]
        [SpecialName]
        internal class UsernameModifyListener : java.lang.Object, ModifyListener, SWTEventListener, EventListener
        {
            [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal AuthenticationPromptDialogBase dialog;

            [LineNumberTable(new byte[]
            {
                159, 142, 98, 232, 126
            })]
            internal UsernameModifyListener(AuthenticationPromptDialogBase apdb)
            {
                dialog = apdb;
            }

            [LineNumberTable(new byte[]
            {
                159, 126, 98, 110
            })]
            public virtual void modifyText(ModifyEvent modifyevent)
            {
                // Any username edit re-evaluates validateOk and updates the OK button.
                AuthenticationPromptDialogBase.callEnableOk(dialog);
            }
        }

        [EnclosingMethod(null, "createDialogArea", "(Lorg.eclipse.swt.widgets.Composite;)Lorg.eclipse.swt.widgets.Control;")]
        [SpecialName]
        internal class AuthMethodSelectionListener : SelectionAdapter
        {
            [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal AuthenticationPromptDialogBase dialog;

            [LineNumberTable(new byte[]
            {
                159, 142, 98, 232, 160, 68
            })]
            internal AuthMethodSelectionListener(AuthenticationPromptDialogBase apdb)
                : base()
            {
                dialog = apdb;
            }

            [LineNumberTable(new byte[]
            {
                159, 125, 162, 110
            })]
            public override void widgetSelected(SelectionEvent paramSelectionEvent)
            {
                // Switching authentication method changes whether a username is required, so OK is
                // rechecked.
                AuthenticationPromptDialogBase.callEnableOk(dialog);
            }
        }

        private sealed class AuthenticationCallerId : ikvm.@internal.CallerID
        {
            internal AuthenticationCallerId()
            {
            }
        }
    }
}
