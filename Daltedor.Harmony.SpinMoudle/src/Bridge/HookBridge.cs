using com.daltedor.obvaro.bridge;

namespace Daltedor.Harmony.SpinMoudle.Bridge
{
    /// <summary>
    /// Gives the engine the promotion ("hook") pages of the free edition, tagged with this
    /// installation and product.
    /// </summary>
    class HookBridge : IHookBridge
    {
        private const string HookBaseUrl = "https://promo.example/outlook/";
        private readonly IRegistrationManager _registrationManager;

        public HookBridge(IRegistrationManager registrationManager)
        {
            _registrationManager = registrationManager;
        }

        public string getHookUrl(string hookName)
        {
            return getHookUrl(hookName, false);
        }

        /// <summary>
        /// The installation suffix is left out when only the product name is wanted.
        /// </summary>
        public string getHookUrl(string hookName, bool productNameOnly)
        {
            string productSuffix = _registrationManager.HookUrlProductNameSuffix;
            return HookBaseUrl + hookName + (productNameOnly
                ? "?" + productSuffix.TrimStart('?', '&')
                : _registrationManager.HookUrlSuffix + productSuffix);
        }
    }
}
