/*
 * A sidebar history entry for the Yammer view, identified by the Yammer embed URL read from
 * configuration when the entry is built. Equality and hash code both rest only on that URL, so two
 * entries made under the same setting count as one. Navigating runs the base navigation first,
 * then passes the switch to the view part's Yammer tab to JUIUtil.syncExec as a runnable.
 */
using System;
using System.Runtime.CompilerServices;

using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar.model;
using ikvm.@internal;
using IKVM.Attributes;
using org.eclipse.core.runtime;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.sidebar.yammer
{
    public class YammerHistoryItem : IHistoryItem.Adapter
    {
	    /// <summary>
	    /// Assigned only in the constructor, so a later change to the configured URL does not
	    /// change an existing entry's identity.
	    /// </summary>
	    private string feedUrl;
        [LineNumberTable(new byte[] { 159, 138, 130, 169, 241, 61 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public YammerHistoryItem()
            : base()
        {
            feedUrl = SocialConfiguration.YammerEmbedUrl.getValue();
        }

        [LineNumberTable(new byte[] { 159, 136, 98, 105, 143 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new[] { "com.daltedor.sharepoint.sidebar.model.NavigationFailedException" })]
        public override void navigate(SideBarViewPart sideBarViewPart, IProgressMonitor monitor)
        {
            // If the base navigation throws, the exception leaves this method before the tab
            // switch is queued.
            base.navigate(sideBarViewPart, monitor);
            JUIUtil.syncExec(new SelectYammerTabRunnable(this, sideBarViewPart));
        }

        [LineNumberTable(32)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Image getIcon()
        {
            return FabricImages.YammerLogo.getImage(ImgType.General);
        }

        [LineNumberTable(37)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string getTitle()
        {
            return Messages.Yammer;
        }

        [LineNumberTable(42)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int hashCode()
        {
            // Hashing the same field that equals compares keeps equal entries on equal hash codes,
            // as hash-based collections require.
            return JTextUtil.getHashCode(feedUrl);
        }

        [LineNumberTable(new byte[] { 159, 131, 162, 101, 99, 100, 99, 111, 99 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            // An exact runtime type match is required, so a subclass instance never equals a plain
            // YammerHistoryItem, even with the same URL.
            if (GetType() != obj.GetType())
            {
                return false;
            }

            return JTextUtil.nullEquals(((YammerHistoryItem)obj).feedUrl, feedUrl);
        }

        [LineNumberTable(58)]
        public override bool isSocialServerRelated()
        {
            return true;
        }

        /// <summary>
        /// Holds the target view part so that the tab selection can run later, when syncExec calls
        /// run.
        /// </summary>
        [EnclosingMethod("com.daltedor.sharepoint.sidebar.yammer.YammerHistoryItem", "navigate", "(Lcom.daltedor.sharepoint.sidebar.SideBarViewPart;Lorg.eclipse.core.runtime.IProgressMonitor;)V")]
        internal class SelectYammerTabRunnable : java.lang.Object, java.lang.Runnable
        {
            [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal YammerHistoryItem outer;

            [Modifiers(Modifiers.Synthetic | Modifiers.Final | Modifiers.Private)]
            private SideBarViewPart viewPart;

            [LineNumberTable(new byte[] { 159, 142, 98, 239, 89 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal SelectYammerTabRunnable(YammerHistoryItem yhi, SideBarViewPart sbvp)
            {
                outer = yhi;
                viewPart = sbvp;
            }

            [LineNumberTable(27)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void run()
            {
                viewPart.selectYammerTab();
            }
        }
    }
}
