using System.Drawing;

namespace Daltedor.Harmony.SpinMoudle
{
    /// <summary>
    /// A SharePoint location kept in the engine's serialized form; its fields are read from the
    /// engine when asked for.
    /// </summary>
    class SharepointLocation : ILocation
    {
        private readonly string _moduleName;
        private readonly string _user;

        public SharepointLocation(string moduleName, string serializedLocation)
            : this(moduleName, string.Empty, serializedLocation)
        {
        }

        public SharepointLocation(string moduleName, string user, string serializedLocation)
        {
            _moduleName = moduleName;
            _user = user;
            Serialize = serializedLocation;
        }

        public string Serialize { get; set; }
        public string ModuleName { get { return _moduleName; } }
        public string User { get { return _user; } }
        public bool IsFixed { get { return false; } }
        public Image Icon { get { return Daltedor.Utils.FabricIconsManager.getImage(Daltedor.Utils.FabricIconsManager.InternalIcons.SharePoint); } }
        public string BreadCrumb { get { return MSGWrapper.GetBreadCrumbs(Serialize); } }
        public string ShortBreadCrumb { get { return MSGWrapper.GetShortBreadCrumbs(Serialize); } }
        public string Title { get { return MSGWrapper.GetTitle(Serialize); } }
        public string ToolTip { get { return BreadCrumb; } }
        public string CategoryTitle { get { return MSGWrapper.GetLocationServerTypeDisplayName(Serialize); } }
        public string URL { get { return MSGWrapper.GetFullUrl(Serialize); } }
        public string LocationUrl { get { return MSGWrapper.GetLocationUrl(Serialize); } }
        public string Type { get { return MSGWrapper.GetLocationType(Serialize); } }
        public bool IsVerifiable { get { return MSGWrapper.GetLocationIsVerifiable(Serialize); } }
        public bool IsUploadEnabled { get { return MSGWrapper.GetLocationIsUploadEnabled(Serialize); } }
        public bool IsOffline { get { return MSGWrapper.GetLocationIsOffline(Serialize); } }

        public override bool Equals(object obj)
        {
            var other = obj as SharepointLocation;
            return other != null && other._moduleName == _moduleName && other.Serialize == Serialize;
        }

        public override int GetHashCode()
        {
            return Serialize == null ? 0 : Serialize.GetHashCode();
        }

        public override string ToString()
        {
            return Serialize;
        }
    }
}
