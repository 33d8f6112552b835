/*
 * Registration state and actions for a product: whether registration is needed or done,
 * registering by email or later, URL suffixes and an install id, and string values written to and
 * read from the module by name.
 */
using System;

namespace Daltedor.Harmony
{
    public interface IRegistrationManager
    {
        event EventHandler Registered;

        Boolean AutoRegister { get; set; }
        Boolean LaterEnabled { get; }
        Boolean NeedsRegistration { get; }

        void Register(String email);
        void RegisterLater();
        void WhyRegister();

        string HookUrlSuffix { get; }
        string HookUrlProductNameSuffix { get; }
        string InstallGuid { get; }
        void SetValueToModule(string name, string value);
        string GetValueFromModule(string name);

        bool IsRegistered { get;}

        /// <summary>
        /// Nullable, so null is a third state besides allowed and not allowed.
        /// </summary>
        Boolean? IsFreeUserAllowedToRun { get; set; }

        string LicenseLimitUrl { get; }
    }
}
