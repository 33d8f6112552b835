/*
 * Persists the user's mail header mappings as a settings-backed list and presents them merged with
 * the built-in defaults. Stored items come from the base list through CreateNewItem, so each is a
 * ProvisionedMailHeaderMapping; upgrade and addNewMapping write new ones. iterator builds the
 * merged view on every call. Both getMappingForHeader and the .NET enumeration go through it, so
 * every read reflects current settings but also repeats the merge and its writes.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.daltedor.common.collections;
using com.daltedor.settings;
using java.lang;
using java.util;
using java.util.function;

namespace com.daltedor.sharepoint.sidebar.mail
{
    [Signature("Lcom/daltedor/settings/ProvisionedList;Ljava/lang/Iterable<Lcom/daltedor/sharepoint/sidebar/mail/IMailHeaderMapping;>;")]
    [ImplementsAttribute("java.lang.Iterable")]
    public class ProvisionedMailHeaderMappingList : ProvisionedList, Iterable, System.Collections.IEnumerable
    {
        [LineNumberTable(new byte[]
        {
            159,
            137,
            66,
            107
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProvisionedMailHeaderMappingList(ISettingsProvider settings, string path) : base(settings, path)
        {
        }

        [LineNumberTable(new byte[]
        {
            159,
            131,
            98,
            100,
            113,
            104,
            31,
            1,
            233,
            70,
            105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void upgrade(MailHeaderMappingList list)
        {
            // A null legacy list skips the copy, yet the base upgrade still runs.
            if (list != null)
            {
                Iterator iterator = list.iterator();
                while (iterator.hasNext())
                {
                    object item = iterator.next();
                    IMailHeaderMapping mapping = (IMailHeaderMapping)item;
                    // The legacy version is passed on, and addNewMapping writes it only when it is
                    // above 0.
                    this.addNewMapping(mapping.getHeader(), mapping.getDisplayName(), mapping.getFields(), mapping.getVersion());
                }
            }
            base.upgrade();
        }

        [Signature("()Ljava/util/Iterator<Lcom/daltedor/sharepoint/sidebar/mail/IMailHeaderMapping;>;")]
        [LineNumberTable(new byte[]
        {
            159,
            127,
            130,
            103,
            104,
            99,
            51,
            201,
            103,
            122,
            118,
            150,
            110,
            110,
            172,
            234,
            55,
            236,
            76
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Iterator iterator()
        {
            // A new list is built on each call, so an iterator already handed out does not see
            // later changes.
            ArrayList arrayList = new ArrayList();
            IProvisionedListIterator iterator = base.getIterator();
            while (iterator.moveNext())
            {
                ((List)arrayList).add((ProvisionedMailHeaderMapping)iterator.getCurrent());
            }
            // Each default header is either folded into a stored mapping with the same name,
            // compared without case, or appended as a fresh default; stored mappings with other
            // headers stay as they are.
            List allMappedHeaders = MailHeadersDefaultMapping.getAllMappedHeaders();
            Iterator iterator2 = allMappedHeaders.iterator();
            while (iterator2.hasNext())
            {
                string header = (string)iterator2.next();
                DefaultMailHeaderMapping.ClassInit();
                DefaultMailHeaderMapping defaultMapping = new DefaultMailHeaderMapping(header, MailHeadersDefaultMapping.getMappedFieldForColumn(header));
                IMailHeaderMapping mailHeaderMapping = (IMailHeaderMapping) JColl.find((Iterable)arrayList, (Predicate)new HeaderMatchPredicate(this, header));
                // A stored mapping that is read-only does not stop the default from being
                // appended, so that header then appears twice, with the stored entry first. A
                // writable match is pinned as not removable, a change written to settings during
                // iteration, and is passed to the default's upgrade.
                if (mailHeaderMapping != null && !mailHeaderMapping.isReadOnly())
                {
                    ((ProvisionedMailHeaderMapping)mailHeaderMapping).setRemoveable(false);
                    defaultMapping.upgrade(mailHeaderMapping);
                }
                else
                {
                    ((List)arrayList).add(defaultMapping);
                }
            }
            return ((List)arrayList).iterator();
        }

        [HideFromJava]
        public virtual void forEach(Consumer action)
        {
            // Delegates to the default Iterable behavior, which walks iterator() and so sees the
            // merged list.
            Iterable.__ne59e9dd628fffef8b27c7139((Iterable)this, action);
        }

        [HideFromJava]
        public virtual Spliterator spliterator()
        {
            return Iterable.__n1bd5dbd4bf6f78114827dc33((Iterable)this);
        }

        [LineNumberTable(new byte[]
        {
            159,
            136,
            98,
            110,
            105,
            104,
            104,
            102,
            137
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProvisionedMailHeaderMapping addNewMapping(string header, string displayName, string fields, int version)
        {
            // The cast expects the base to create items through CreateNewItem below. A read-only
            // item is returned as it is, with none of the given values written.
            ProvisionedMailHeaderMapping provisionedMailHeaderMapping = (ProvisionedMailHeaderMapping)base.AddNewItem(header);
            if (!((ProvisionedItem)provisionedMailHeaderMapping).isReadOnly())
            {
                provisionedMailHeaderMapping.setFields(fields);
                provisionedMailHeaderMapping.setDisplayName(displayName);
                // A version of 0 or less leaves the sub-key unset, which reads back as 0.
                if (version > 0)
                {
                    provisionedMailHeaderMapping.setVersion(version);
                }
            }
            return provisionedMailHeaderMapping;
        }

        [LineNumberTable(new byte[]
        {
            159,
            133,
            98,
            118,
            111,
            3,
            169
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IMailHeaderMapping getMappingForHeader(string header)
        {
            // Searches the merged view, so defaults are found too. Matching ignores case and the
            // first match wins, which for a header present twice is the stored read-only entry.
            // Returns null when nothing matches.
            Iterator iterator = this.iterator();
            while (iterator.hasNext())
            {
                IMailHeaderMapping mailHeaderMapping = (IMailHeaderMapping)iterator.next();
                if (java.lang.String.instancehelper_equalsIgnoreCase(mailHeaderMapping.getHeader(), header))
                {
                    return mailHeaderMapping;
                }
            }
            return null;
        }

        [Modifiers(Modifiers.Protected)]
        [LineNumberTable(57)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override ProvisionedListItem CreateNewItem(ISettingsProvider settings, string path)
        {
            // Factory hook that makes each item the base list creates a
            // ProvisionedMailHeaderMapping, which the casts in this class depend on.
            return new ProvisionedMailHeaderMapping(settings, path);
        }

        [HideFromJava]
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // Lets .NET foreach walk the list through iterator(), with the same merge.
            return new ikvm.lang.IterableEnumerator((Iterable)this);
        }

        /// <summary>
        /// Matches mappings whose header equals the captured one, ignoring case; JColl.find uses it
        /// to look for an existing entry while iterator() runs.
        /// </summary>
        [SourceFile("ProvisionedMailHeaderMappingList.java")]
        [Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/sharepoint/sidebar/mail/IMailHeaderMapping;>;")]
        [EnclosingMethod(null, "iterator", "()Ljava.util.Iterator;")]
        internal class HeaderMatchPredicate : java.lang.Object, Predicate
        {
            [Modifiers(Modifiers.FinalSynthetic)]
            [Signature("Lcom/daltedor/sharepoint/sidebar/mail/ProvisionedMailHeaderMappingList;")]
            internal ProvisionedMailHeaderMappingList list;

            [Modifiers(Modifiers.Private)]
            [Signature("Ljava/lang/String;")]
            private string header;

            [Modifiers(Modifiers.Public)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(72)]
            public virtual bool evaluate(IMailHeaderMapping mapping)
            {
                return java.lang.String.instancehelper_equalsIgnoreCase(header, mapping.getHeader());
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
            {
                159,
                142,
                98,
                239,
                160,
                70
            })]
            internal HeaderMatchPredicate(ProvisionedMailHeaderMappingList list, string header)
            {
                this.list = list;
                this.header = header;
            }

            [Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
            [LineNumberTable(1)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual bool evaluate(object obj)
            {
                // Bridge for callers that only know the untyped Predicate; an argument that is not
                // a mapping makes the cast throw.
                return this.evaluate((IMailHeaderMapping)obj);
            }
        }
    }
}
