/*
 * Internal enums listing location lookup modes, focus targets and branding feature switches for
 * this module.
 */
namespace Daltedor.Harmony.SpinMoudle {
    enum LocationOperationType { AlwaysOpenDialog, OpenDialogIfNoLocation, GetDefaultLocation }
    enum FocusDestination { Default, First, Last }
    enum BrandingProperties { ShowBookmarks, EnableMultiSites, EnableEmailFeatures, EnableConnectToOutlook, EnableYammerIntegration, EnableCollage }
}
