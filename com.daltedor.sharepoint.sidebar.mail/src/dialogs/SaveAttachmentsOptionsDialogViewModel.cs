/*
 * Holds an editable copy of the attachment-prompt setting and its domain list for the options
 * dialog, loaded from an EmailConfiguration in the constructor. The dialog reads and writes the
 * option and domains through the getters and setters, and nothing reaches the configuration until
 * okPressed validates and writes both values back. When the configuration marks the setting
 * read-only, okPressed accepts without validating or saving.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.daltedor.common;
using com.daltedor.configurations;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.mail.dialogs
{
    public class SaveAttachmentsOptionsDialogViewModel : java.lang.Object
    {

        private PromptAboutReplaceAttsOptions _selectedOption;

        private string _domains;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private EmailConfiguration _config;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private bool _isReadOnly;

        /// <summary>
        /// Java matches anchors this pattern at both ends. It accepts one or more entries made of
        /// letters, digits, underscore, dot, hyphen or asterisk, each with optional surrounding
        /// spaces and an optional trailing comma, and its possessive quantifiers never backtrack.
        /// For example, "a.com, *.b.org" passes, while "a.com;b.org" fails on the semicolon.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string regex = "( *[a-zA-Z_0-9\\.\\-\\*]++ *+\\,?+)+";

        [LineNumberTable(new byte[]
		    {
			    159, 134, 162, 104
		    })]
        public virtual void setSelectedOption(PromptAboutReplaceAttsOptions option)
        {
            _selectedOption = option;
        }

        [LineNumberTable(30)]
        public virtual PromptAboutReplaceAttsOptions getSelectedOption()
        {
            return _selectedOption;
        }

        [LineNumberTable(50)]
        public virtual bool isReadOnly()
        {
            return _isReadOnly;
        }

        [LineNumberTable(40)]
        public virtual string getDomains()
        {
            return _domains;
        }

        /// <summary>
        /// The dialog uses this to decide whether the domain field is enabled.
        /// </summary>
        [LineNumberTable(55)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isDomainsEnabled()
        {
            return !isReadOnly() && getSelectedOption() == PromptAboutReplaceAttsOptions.DomainsOnly;
        }

        /// <summary>
        /// Returns whether the dialog may close. When read-only it returns true and saves nothing.
        /// When valid it writes the option and the untrimmed domain text to the configuration. When
        /// invalid it shows an error box if a shell is given and returns false, leaving the
        /// configuration unchanged.
        /// </summary>
        [LineNumberTable(new byte[]
		    {
			    159, 127, 66, 105, 163, 137, 114, 146, 
			    195, 132, 102, 39, 198
		    })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool okPressed(Shell parentShell)
        {
            if (isReadOnly())
            {
                return true;
            }
            if (validateForm())
            {
                _config.PromptAboutReplaceAtts = getSelectedOption();
                _config.PromptAboutReplaceAttsDomains = getDomains();
                return true;
            }
            if (parentShell != null)
            {
                JUIUtil.openErrorMessageBox(MailDialogsMessages.SaveAttachmentsOptionsDialog_Title, MailDialogsMessages.SaveAttachmentsOptionsDialogViewModel_DomainsListIsNotValid, parentShell);
            }
            return false;
        }

        [LineNumberTable(new byte[]
		    {
			    159, 131, 98, 104
		    })]
        public virtual void setDomains(string domains)
        {
            _domains = domains;
        }

        /// <summary>
        /// Only DomainsOnly needs checking, so Always and Never pass with any domain text. For
        /// DomainsOnly the text, with null treated as empty, is trimmed and must be non-empty and
        /// match the regex; "  " fails while " a.com " passes.
        /// </summary>
        [LineNumberTable(new byte[]
		    {
			    159, 121, 162, 142, 104, 100, 135, 136, 
			    105, 110, 163
		    })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool validateForm()
        {
            if (getSelectedOption() == PromptAboutReplaceAttsOptions.DomainsOnly)
            {
                string text = getDomains();
                if (text == null)
                {
                    text = "";
                }
                text = java.lang.String.instancehelper_trim(text);
                if (JTextUtil.IsNullOrEmpty(text) || !java.lang.String.instancehelper_matches(text, regex))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Copies the current values out of the configuration and keeps the reference so okPressed
        /// can write into it.
        /// </summary>
        [LineNumberTable(new byte[]
		    {
			    159, 138, 98, 233, 160, 66, 236, 0, 
			    136, 141, 141, 109
		    })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SaveAttachmentsOptionsDialogViewModel(EmailConfiguration config)
        {
            _config = config;
            _isReadOnly = config.IsPromptAboutReplaceAttsReadOnly;
            _selectedOption = config.PromptAboutReplaceAtts;
            _domains = config.PromptAboutReplaceAttsDomains;
        }
    }
}
