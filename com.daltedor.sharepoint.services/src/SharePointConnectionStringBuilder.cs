using System.ComponentModel;
using System.Data.Common;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Represents the type-safe connection string builder for the Microsoft SharePoint Services List Data provider.
    /// </summary>
    public sealed class SharePointConnectionStringBuilder : com.daltedor.utils.ConnectionStringBuilder
    {
        private const string CREDENTIAL_VAULT_RESOURCE = "CredentialVaultResource";
        private const string CREDENTIAL_VAULT_SLOTID = "CredentialVaultSlotID";
        private const string DESIGNTIME_USERNAME = "DesignTimeUsername";
        private const string DESIGNTIME_PASSWORD = "DesignTimePassword";

        /// <summary>
        /// The static constructor runs once per type before first use and adds aliases to the
        /// shared keyword map, so several spellings in a connection string resolve to one canonical
        /// key.
        /// </summary>
        static SharePointConnectionStringBuilder()
        {
            _keywords[CREDENTIAL_VAULT_RESOURCE] = CREDENTIAL_VAULT_RESOURCE;
            _keywords[CREDENTIAL_VAULT_SLOTID] = CREDENTIAL_VAULT_SLOTID;
            // PSW is mapped to the canonical Password key, so a connection string using PSW sets
            // the same value as one using Password.
            _keywords["PSW"] = "Password";
            _keywords[DESIGNTIME_USERNAME] = DESIGNTIME_USERNAME;
            // Each alias maps to DesignTimeUsername, so whichever of these spellings appears, the
            // value is stored under that one key.
            _keywords["DesignTime User"] = DESIGNTIME_USERNAME;
            _keywords["DesignTime User ID"] = DESIGNTIME_USERNAME;
            _keywords["Design Time User"] = DESIGNTIME_USERNAME;
            _keywords["Design Time User ID"] = DESIGNTIME_USERNAME;
            // Like the user aliases, every password spelling here resolves to DesignTimePassword.
            _keywords[DESIGNTIME_PASSWORD] = DESIGNTIME_PASSWORD;
            _keywords["DesignTime PSW"] = DESIGNTIME_PASSWORD;
            _keywords["Design Time PSW"] = DESIGNTIME_PASSWORD;
            _keywords["DesignTime Password"] = DESIGNTIME_PASSWORD;
            _keywords["Design Time Password"] = DESIGNTIME_PASSWORD;
           
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SharePointConnectionStringBuilder"/> class.
        /// </summary>
        public SharePointConnectionStringBuilder()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SharePointConnectionStringBuilder"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string</param>
        public SharePointConnectionStringBuilder(string connectionString)
            : base(connectionString)
        {
        }

        /// <summary>
        /// Gets or sets the Credential Vault Resource value.
        /// </summary>
        [DisplayName(CREDENTIAL_VAULT_RESOURCE)]
        [RefreshProperties(RefreshProperties.All)]
        public string CredentialVaultResource
        {
            // The cast is to string, so a non-string value stored under this key throws
            // InvalidCastException on read.
            get { return (string)this[CREDENTIAL_VAULT_RESOURCE]; }
            set { this[CREDENTIAL_VAULT_RESOURCE] = value; }
        }

        /// <summary>
        /// Gets or sets the Credential Vault Slot ID value.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName(CREDENTIAL_VAULT_SLOTID)]
        public string CredentialVaultSlotID
        {
            get { return (string)this[CREDENTIAL_VAULT_SLOTID]; }
            set { this[CREDENTIAL_VAULT_SLOTID] = value; }
        }

        /// <summary>
        /// Gets or sets the Design Time User ID value.
        /// </summary>
        [DisplayName(DESIGNTIME_USERNAME)]
        [RefreshProperties(RefreshProperties.All)]
        public string DesignTimeUsername
        {
            get { return (string)this[DESIGNTIME_USERNAME]; }
            set { this[DESIGNTIME_USERNAME] = value; }
        }

        /// <summary>
        /// Gets or sets the DesignTime Password value.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName(DESIGNTIME_PASSWORD)]
        public string DesignTimePassword
        {
            get { return (string)this[DESIGNTIME_PASSWORD]; }
            set { this[DESIGNTIME_PASSWORD] = value; }
        }
    }

}
