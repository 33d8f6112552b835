using System.Drawing;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using com.daltedor.configurations;
using Daltedor.Native;
using Daltedor.Utils;

namespace Daltedor.Harmony
{
    /// <summary>
    /// Base of the add-in's ribbon and context-menu buttons. Label, key tip, super tip and image are
    /// kept in fields the subclasses fill; the Get methods answer the ribbon callbacks from them.
    /// </summary>
    public abstract class RibbonButtonBase : IRibbonItem
    {
        protected readonly IHarmony _harmony;
        protected readonly Preferences.BrandingConfiguration _bconf;
        private readonly bool _themedImage;

        protected string _label;
        protected string _keyTip;
        protected string _superTip;
        protected Image _image;

        protected RibbonButtonBase(IHarmony harmony, string id)
            : this(harmony, id, true)
        {
        }

        /// <param name="themedImage">
        /// Whether the stock image is recoloured to the Office theme; branded images never are.
        /// </param>
        protected RibbonButtonBase(IHarmony harmony, string id, bool themedImage)
        {
            _harmony = harmony;
            _bconf = harmony.ConfigurationProvider.BrandingConfiguration;
            _themedImage = themedImage;
            Id = id;
        }

        public string Id { get; protected set; }

        public virtual bool GetEnabled(IRibbonControl control)
        {
            return true;
        }

        public virtual Image GetImage(IRibbonControl control)
        {
            if (_image == null || !_themedImage || BrandedImage())
                return _image;
            return FabricIconsManager.changeImageColorIfNeeded(_image);
        }

        /// <summary>
        /// True when the image comes from the branding configuration.
        /// </summary>
        protected virtual bool BrandedImage()
        {
            return false;
        }

        public virtual string GetKeytip(IRibbonControl control)
        {
            return _keyTip;
        }

        public virtual string GetLabel(IRibbonControl control)
        {
            return _label;
        }

        public virtual bool GetPressed(IRibbonControl control)
        {
            return false;
        }

        public virtual string GetScreentip(IRibbonControl control)
        {
            return GetLabel(control);
        }

        public virtual string GetSupertip(IRibbonControl control)
        {
            return _superTip;
        }

        public virtual bool GetVisible(IRibbonControl control)
        {
            return true;
        }

        public abstract void OnAction(IRibbonControl control, bool pressed);

        public virtual string GetContent(IRibbonControl control)
        {
            return null;
        }

        public abstract UsageInfo GetUsageInfoVisibility();

        /// <summary>
        /// The add-in window the control belongs to: its Inspector or Explorer, or for context
        /// menus the active Outlook window. Null when that window is not intercepted.
        /// </summary>
        protected IOutlookWindow GetInterceptor(IRibbonControl control)
        {
            using (var context = control.Context.RefDisposer())
            {
                if (context.Item is Inspector || context.Item is Explorer)
                    return GetOutlookWindow(context.Item);
            }
            using (var window = _harmony.Application.ActiveWindow().RefDisposer())
                return GetOutlookWindow(window.Item);
        }

        private IOutlookWindow GetOutlookWindow(object window)
        {
            if (window is Inspector) return _harmony.GetOutlookWindow((Inspector)window);
            if (window is Explorer) return _harmony.GetOutlookWindow((Explorer)window);
            return null;
        }

        /// <summary>
        /// The control's Inspector; the item is null when the control is not in one. Dispose the
        /// result.
        /// </summary>
        protected RefDisposer<Inspector> GetInspectorFromControl(IRibbonControl control)
        {
            var inspector = control.Context as Inspector;
            if (inspector == null) control.Context.RefRelease();
            return new RefDisposer<Inspector>(inspector);
        }

        /// <summary>
        /// The control's Explorer, or for context menus the active Explorer; the item is null in
        /// an Inspector. Dispose the result.
        /// </summary>
        protected RefDisposer<Explorer> GetExplorerFromControl(IRibbonControl control)
        {
            var context = control.Context;
            if (context is Explorer) return new RefDisposer<Explorer>((Explorer)context);
            var isInspector = context is Inspector;
            context.RefRelease();
            return new RefDisposer<Explorer>(isInspector ? null : _harmony.Application.ActiveExplorer());
        }
    }
}
