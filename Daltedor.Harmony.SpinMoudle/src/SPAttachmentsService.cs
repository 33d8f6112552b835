using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using com.daltedor.configurations;
using com.daltedor.utils;
using Daltedor.Harmony.SpinMoudle.Properties;
using Daltedor.Native;
using Microsoft.Office.Interop.Outlook;

namespace Daltedor.Harmony.SpinMoudle
{
    /// <summary>
    /// SharePoint as a place to save attachments and messages of one Outlook window: locations
    /// come from the window's sidebar (current folder, favourites, location picker); uploads go
    /// through AttachmentsUploadService; links in outgoing mail are checked and shared by
    /// LinkSharingService.
    /// </summary>
    class SPAttachmentsService : IAttachmentsService3
    {
        private readonly Module _module;
        private readonly OutlookWindowInterceptor _interceptor;
        private readonly LinkSharingService _linkSharing;
        private IAttachmentsUploadingService _uploadingService;
        private ILocation _lastTarget;
        private int _fixedLocationsNumber;

        /// <summary>
        /// Raised with a location's URL and the recipients' addresses once the recipients were
        /// confirmed to have access to it.
        /// </summary>
        public event Action<string, string[]> OnVerifyLocation;

        public SPAttachmentsService(Module module, OutlookWindowInterceptor interceptor)
        {
            _module = module;
            _interceptor = interceptor;
            _linkSharing = new LinkSharingService(this, interceptor);
        }

        private SpinControl SpinControl
        {
            get { return _interceptor.Widget != null ? _interceptor.Widget.Control as SpinControl : null; }
        }

        private IntPtr MsgHandle
        {
            get { return SpinControl != null ? SpinControl.MsgHandle : IntPtr.Zero; }
        }

        public IModule Module { get { return _module; } }
        public bool CanSelectLocation { get { return true; } }
        public string ConversionLinksHeader { get { return _module.ProviderConfig.ConversionLinksHeader; } }
        public IList<ILocation> FixedLocations { get { return new List<ILocation>(); } }
        public string ServerTypeName { get { return _module.ShortName; } }
        public ILocation LastTargetLocation { get { return _lastTarget; } }
        public int FixedLocationsNumber { get { return _fixedLocationsNumber; } }

        public IAttachmentsUploadingService UploadingService
        {
            get { return _uploadingService ?? (_uploadingService = new AttachmentsUploadService(_module.Harmony, _interceptor)); }
        }

        /// <summary>
        /// The sidebar's current folder, when it accepts uploads, goes first in the list, then the
        /// location last picked in this window.
        /// </summary>
        public IList<ILocation> AdditionalLocations
        {
            get
            {
                var locations = new List<ILocation>();
                ILocation current = CreateAttachmentsLocation(string.Empty, MSGWrapper.GetCurrentLocation(true, MsgHandle));
                if (current != null)
                    locations.Add(current);
                if (_lastTarget != null && !locations.Contains(_lastTarget))
                    locations.Add(_lastTarget);
                _fixedLocationsNumber = locations.Count;
                return locations;
            }
        }

        public IList<ILocation> Favorites
        {
            get
            {
                if (MsgHandle == IntPtr.Zero)
                    return null;
                return MSGWrapper.GetFavorites(MsgHandle).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(f => (ILocation)new SharepointLocation(_module.Name, f)).ToList();
            }
        }

        public string GetSelectLocationItemText(bool multipleAddins)
        {
            return (DisplayStrings.SelectLocation + (multipleAddins ? DisplayStrings.SelectLocationOn + ServerTypeName : string.Empty)).Trim();
        }

        public ILocation Browse(Control mainWindowAccess)
        {
            string current = _lastTarget != null ? _lastTarget.Serialize : string.Empty;
            return CreateAttachmentsLocation(string.Empty,
                MSGWrapper.GetAttachmentsLocation(current, LocationOperationType.AlwaysOpenDialog, mainWindowAccess.Handle));
        }

        public ILocation CreateAttachmentsLocation(string user, string serializedLocation)
        {
            return serializedLocation.NotEmpty() ? new SharepointLocation(_module.Name, user, serializedLocation) : null;
        }

        public ILocation GetTargetLocation(string user, string serializedLocation)
        {
            return CreateAttachmentsLocation(user, serializedLocation);
        }

        public bool TargetLocationChanged(ILocation location)
        {
            _lastTarget = location;
            return true;
        }

        public bool IsEnabled(Attachment attachment)
        {
            return true;
        }

        public bool IsEnabled(IUploadable attachment)
        {
            return true;
        }

        public void WaitUntilInitialize()
        {
            if (SpinControl != null)
                SpinControl.WaitInitialized();
            else
                SpinManager.blockUntilSpinStarts();
        }

        public void BeforePrompting(object sender, BeforePromptingArgs e)
        {
            if (e.SidebarOpened)
                WaitUntilInitialize();
        }

        public bool BeforeSend(IOutlookItem item)
        {
            return _linkSharing.BeforeSend(item);
        }

        public void VerifyLinksAccess(IOutlookItem item)
        {
            _linkSharing.VerifyLinksAcccess(item);
        }

        public void NavigateToLocation(ILocation location, UsageInfo usageInfo)
        {
            MSGWrapper.NavigateToURL(location.URL, MsgHandle, usageInfo);
        }

        public string GetResolvedLocation(string url)
        {
            return MSGWrapper.GetResolvedLocation(url, MsgHandle);
        }

        public bool VerifyLocation(ILocation location, Person[] curItem, IntPtr parent)
        {
            string[] addresses = curItem.Select(p => p.Email).ToArray();
            bool verified = MSGWrapper.VerifyLocation(curItem.Select(p => p.Name).ToArray(), addresses, location.Serialize, parent, MsgHandle);
            var handler = OnVerifyLocation;
            if (verified && handler != null)
                handler(location.LocationUrl, addresses);
            return verified;
        }

        /// <summary>
        /// Replaces the named attachments of the item by the links in the matching HTML files
        /// (same order) and returns the new body.
        /// </summary>
        public string ReplaceAttachments(IOutlookItem olItem, string[] attNames, string[] htmlFiles, bool isReadOnly)
        {
            IUploadable[] all = olItem.GetUserVisibleUploadables();
            try
            {
                var uploadables = new List<IUploadable>();
                var contexts = new List<AttachmentReplacementContext>();
                for (int i = 0; i < attNames.Length && i < htmlFiles.Length; i++)
                {
                    IUploadable uploadable = all.FirstOrDefault(u => u.FileName.EqualsIgnoreCase(attNames[i]));
                    if (uploadable == null)
                        continue;
                    uploadables.Add(uploadable);
                    contexts.Add(AttachmentsUploadService.CreateAttachmentReplacementContext(uploadable, htmlFiles[i], _interceptor.IsO2K13, _interceptor.SkipIcons));
                }
                return _interceptor.OutlookWindow.CurrentSession.ReplaceAttachments(olItem, uploadables.ToArray(), contexts, isReadOnly);
            }
            finally
            {
                ComUtils.Release(all);
            }
        }
    }
}
