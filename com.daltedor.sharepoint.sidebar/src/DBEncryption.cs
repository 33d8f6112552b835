/*
 * Stores and reads database-encryption settings through the inherited ProvisionedItem accessors,
 * all under the one DBEncryption key: a plain value for the password, and named properties for
 * versioned passwords, per-database features and the AcceptUnencrypted flag.
 */
using com.daltedor.settings;

namespace com.daltedor.sharepoint.sidebar
{
	public class DBEncryption : ProvisionedItem
	{
		
		private const string DBEncryptionKey = "DBEncryption";
		
		private const string AcceptUnencryptedProperty = "AcceptUnencrypted";
        
	    public DBEncryption() : base(new com.daltedor.common.settings.UserRegistrySettings(null), "") {
		}
		
		public virtual string getEncryptedPassword() {
			return getValue(DBEncryptionKey);
		}
		
		public virtual string getEncryptedPasswordWithVersion(string version) {
			return getProperty(DBEncryptionKey, version);
		}
		
		public virtual bool getAcceptUnencrypted() {
			return com.daltedor.common.JTextUtil.isTrue(getProperty(DBEncryptionKey, AcceptUnencryptedProperty));
		}
		
		public virtual void setEncryptedPasswordWithVersion(string value, string version) {
			setProperty(DBEncryptionKey, version, value);
		}
		
		public virtual void setEncryptedPassword(string value) {
			setValue(DBEncryptionKey, value);
		}
		
		/// <summary>
		/// Database names share one property namespace with version strings and AcceptUnencrypted,
		/// so getDBFeatures("AcceptUnencrypted") reads the same entry that getAcceptUnencrypted
		/// parses.
		/// </summary>
		public virtual string getDBFeatures(string dbName) {
			return getProperty(DBEncryptionKey, dbName);
		}
	}
}
