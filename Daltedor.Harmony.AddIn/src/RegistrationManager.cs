using System;
using com.daltedor.configurations;
using Microsoft.Win32;

namespace Daltedor.Harmony.AddIn
{
    /// <summary>
    /// Per-module registration state (the user's e-mail registration for the free edition), kept
    /// in the user's registry under Software\Daltedor\Harmony\Registration\&lt;module&gt;.
    /// </summary>
    public class RegistrationManager : IRegistrationManager
    {
        private const string HarmonyKey = @"Software\Daltedor\Harmony";
        private readonly string _productName;
        private readonly string _moduleKey;

        public RegistrationManager(string productName, string moduleName)
        {
            _productName = productName;
            _moduleKey = HarmonyKey + @"\Registration\" + moduleName;
        }

        /// <summary>
        /// The user's e-mail, Base64Url-encoded, shared by every module (Software\Daltedor).
        /// </summary>
        public static string EncodedEmail
        {
            get { return IHarmonyConfiguration.HarmonyEncodedEmail.getValue(); }
            set { IHarmonyConfiguration.HarmonyEncodedEmail.setValue(value); }
        }

        public event EventHandler Registered;

        public bool AutoRegister
        {
            get { return GetValueFromModule("AutoRegister") == "1"; }
            set { SetValueToModule("AutoRegister", value ? "1" : "0"); }
        }

        /// <summary>
        /// Registering can be put off once.
        /// </summary>
        public bool LaterEnabled
        {
            get { return GetValueFromModule("RegisterLater") == null; }
        }

        public bool NeedsRegistration
        {
            get { return !IsRegistered; }
        }

        public bool IsRegistered
        {
            get { return GetValueFromModule("Registered") == "1"; }
        }

        public void Register(string email)
        {
            EncodedEmail = com.daltedor.utils.Utils.ConvertToBase64Url(System.Text.Encoding.ASCII.GetBytes(email));
            SetValueToModule("Registered", "1");
            var handler = Registered;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void RegisterLater()
        {
            SetValueToModule("RegisterLater", DateTime.Now.ToString("s"));
        }

        public void WhyRegister()
        {
            if (!string.IsNullOrEmpty(LicenseLimitUrl))
                System.Diagnostics.Process.Start(LicenseLimitUrl);
        }

        public string HookUrlSuffix
        {
            get { return "?guid=" + InstallGuid; }
        }

        public string HookUrlProductNameSuffix
        {
            get { return "&product=" + Uri.EscapeDataString(_productName ?? string.Empty); }
        }

        /// <summary>
        /// Made once per user installation and kept.
        /// </summary>
        public string InstallGuid
        {
            get
            {
                using (var key = Registry.CurrentUser.CreateSubKey(HarmonyKey))
                {
                    var guid = key.GetValue("InstallGuid") as string;
                    if (string.IsNullOrEmpty(guid))
                    {
                        guid = Guid.NewGuid().ToString();
                        key.SetValue("InstallGuid", guid);
                    }
                    return guid;
                }
            }
        }

        public void SetValueToModule(string name, string value)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(_moduleKey))
                key.SetValue(name, value);
        }

        public string GetValueFromModule(string name)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(_moduleKey, false))
                return key != null ? key.GetValue(name) as string : null;
        }

        public bool? IsFreeUserAllowedToRun
        {
            get
            {
                var value = GetValueFromModule("FreeUserAllowedToRun");
                return value == null ? (bool?)null : value == "1";
            }
            set
            {
                if (value.HasValue)
                    SetValueToModule("FreeUserAllowedToRun", value.Value ? "1" : "0");
            }
        }

        public string LicenseLimitUrl
        {
            get { return GetValueFromModule("LicenseLimitUrl"); }
        }
    }
}
