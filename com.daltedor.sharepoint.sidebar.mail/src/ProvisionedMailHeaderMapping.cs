/*
 * Stores one mapping from a mail header to list fields in the settings store, under its own path.
 * The header is the item's name and the target fields are the item's default value, both kept by
 * the base list-item class. The display name, removable flag and version sit in sub-keys built
 * from the path. When a sub-key is empty, reads fall back to a localized column caption, true, or
 * 0.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.daltedor.common;
using com.daltedor.settings;
using com.daltedor.sharepoint.sidebar.mail;
using java.lang;

namespace com.daltedor.sharepoint.sidebar.mail
{
    [ImplementsAttribute("com.daltedor.sharepoint.sidebar.mail.IMailHeaderMapping")]
    public class ProvisionedMailHeaderMapping : ProvisionedListItem, IMailHeaderMapping {
        /// <summary>
        /// These three fields hold full settings keys, not values; the constructor derives them
        /// once from the item path.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string Removeable;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string DisplayName;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string Version;

        [LineNumberTable(new byte[] {
            159,
            131,
            130,
            112
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setDisplayName(string value)
        {
            this.setValue(this.DisplayName, value);
        }

        [LineNumberTable(35)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getHeader()
        {
            return base.getName();
        }

        [LineNumberTable(25)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getFields()
        {
            return base.getDefaultValue();
        }

        [LineNumberTable(new byte[]
        {
            159,
            138,
            98,
            107,
            127,
            2,
            127,
            2,
            127,
            2
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProvisionedMailHeaderMapping(ISettingsProvider settings, string path) : base(settings, path)
        {
            // Example: path Mappings\Subject gives the key Mappings\Subject\Removeable;
            // String.valueOf turns a null path into "null" rather than failing.
            this.Removeable = new StringBuilder(java.lang.String.valueOf((object)path)).append("\\Removeable").toString();
            this.Version = new StringBuilder(java.lang.String.valueOf((object)path)).append("\\Version").toString();
            this.DisplayName = new StringBuilder(java.lang.String.valueOf((object)path)).append("\\DisplayName").toString();
        }

        [LineNumberTable(new byte[]
        {
            159,
            135,
            130,
            106
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setFields(string value)
        {
            base.setDefaultValue(value);
        }

        [LineNumberTable(new byte[]
        {
            159,
            132,
            66,
            110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getDisplayName()
        {
            string storedName = this.getValue(this.DisplayName);
            // A stored name that is null or empty, as JTextUtil.notEmpty judges it, gives way to
            // the localized caption for the header. A default column can therefore be renamed by
            // writing only this sub-key.
            return !JTextUtil.notEmpty(storedName) ? MailMessages.getVisibleColumnDisplayName(this.getHeader()) : storedName;
        }

        [LineNumberTable(51)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool isValid()
        {
            // A mapping counts as valid only when its fields string is non-empty; display name and
            // version play no part.
            return JTextUtil.notEmpty(this.getFields());
        }

        [LineNumberTable(56)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isRemoveable()
        {
            // An unset flag reads as true, but a read-only item is never removable, whatever the
            // flag says.
            return base.getBooleanValue(this.Removeable, true) && !this.isReadOnly();
        }

        [LineNumberTable(new byte[]
        {
            159,
            127,
            97,
            67,
            117
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setRemoveable(bool value)
        {
            this.setValue(this.Removeable, java.lang.Boolean.toString(value));
        }

        [LineNumberTable(66)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getVersion()
        {
            // A missing version reads as 0, which is also what addNewMapping leaves when given a
            // version of 0 or less.
            return base.getIntValue(this.Version, 0);
        }

        [LineNumberTable(new byte[]
        {
            159,
            125,
            162,
            117
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setVersion(int version)
        {
            this.setValue(this.Version, Integer.toString(version));
        }

        bool IMailHeaderMapping.isReadOnly() => isReadOnly();
    }
}
