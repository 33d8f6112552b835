/*
 * Builds the control for each version row of a repeater. The typed createControl unpacks a
 * VersionInfoRepeaterItem into a VersionInfoCard and initializes it. The untyped overload casts a
 * plain RepeaterItem to that type and forwards to it.
 */
using System.ComponentModel;
using IKVM.Attributes;
using com.daltedor.sharepoint.sidebar.controls.repeater;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.properties.tabs.versionhistory
{
    [Signature("Ljava/lang/Object;Lcom/daltedor/sharepoint/sidebar/controls/repeater/RepeaterItemTemplate<Lcom/daltedor/sharepoint/sidebar/properties/tabs/versionhistory/VersionInfoRepeaterItem;>;")]
    public class VersionHistoryRepeaterItemTemplate : java.lang.Object, RepeaterItemTemplate
    {
        [LineNumberTable(7)]
        public VersionHistoryRepeaterItemTemplate()
        {
        }
        [LineNumberTable(new byte[] { 159, 140, 162, 103, 103, 103, 103, 231, 60, 231, 69, 104 })]
        public virtual Composite createControl(Composite parent, VersionInfoRepeaterItem item)
        {
            var versionStackCard = new VersionInfoCard(parent, item.getVersionInfo(), item.getUserSelectionInfo(), item.getDocumentItem(), item.getSidebar());
            // init runs before the card is returned, so the repeater receives a fully built
            // control.
            versionStackCard.init();
            return versionStackCard;
        }

#pragma warning disable 109
        [Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
        [LineNumberTable(1)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual new Composite createControl(Composite c, RepeaterItem ri)
#pragma warning restore 109
        {
            // Throws InvalidCastException if the item is not a VersionInfoRepeaterItem.
            return this.createControl(c, (VersionInfoRepeaterItem)ri);
        }
    }
}
