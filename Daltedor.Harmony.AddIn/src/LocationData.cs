using System;
using Daltedor.Harmony.Config;
using com.daltedor.configurations;

namespace Daltedor.Harmony.AddIn
{
    /// <summary>
    /// Helps with passing information between the addin and harmony
    /// </summary>
    internal class LocationData
    {
        /// <summary>
        /// Creates a new LocationData object
        /// </summary>
        /// <param name="name">A module's name</param>
        /// <param name="user">An IM user</param>
        /// <param name="location">A window's location</param>
        internal LocationData(string name, string user, ILocation location)
        {
            ModuleName = name;
            Location = location;
            User = user;
        }

        internal static void ParseLocationData(string serialized, out string moduleName, out string user, out string serializedData)
        {
            moduleName = null;
            user = null;
            serializedData = null;

            // All outputs stay null for empty input or when no separator gives three parts.
            if (string.IsNullOrEmpty(serialized))
                return;

            // The current separator is tried first, then '^', then '?'. For example,
            // "Mod^user^data" gives 1 part with the current separator and 3 parts with '^'.
            var data = serialized.Split(Separator);
            if (data.Length != 3) // fall back to the previous version's separator for backward compatibility
                data = serialized.Split(PreviousVersionSeparator);
            if (data.Length != 3) // fall back to the old version's separator for backward compatibility
                data = serialized.Split(OldVersionSeparator);
            if (data.Length != OriginalLength)
                return;

            // Stored module names containing "Harmony" are mapped to the current family product
            // name.
            moduleName = data[0].Replace("Harmony", ProductUtils.FamilyProdcutName);
            user = data[1];
            serializedData = data[2];
        }

        #region Pivate properties

        internal ILocation Location { get; private set; }

        internal string Key
        {
            // For example, module "Mod" and user "u" give "Mod§u".
            get { return string.Format("{1}{0}{2}", Separator, ModuleName, User); }
        }

        /// <summary>
        /// The name of the module that the window controls
        /// </summary>
        internal string ModuleName { get; private set; }

        internal string Serialized
        {
            // Location must be non-null here, because its Serialize member is read directly.
            get { return Daltedor.Harmony.Utils.MailUtils.SerializeLocationData(ModuleName, User, Location.Serialize); }
        }

        /// <summary>
        /// The name of the user whom the module is associated with.
        /// </summary>
        internal string User { get; private set; }

        #endregion Pivate properties

        #region Equals

        public bool Equals(LocationData other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Equality uses the same three fields that GetHashCode combines, so equal objects hash
            // equal.
            return Equals(other.Location, Location) && Equals(other.ModuleName, ModuleName) && Equals(other.User, User);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type check, so an instance of a derived type never equals a LocationData.
            if (obj.GetType() != typeof(LocationData)) return false;
            return Equals((LocationData)obj);
        }

        public override int GetHashCode()
        {
            // Null fields hash as 0. Each step multiplies by 397 and XORs the next field.
            int result = (Location != null ? Location.GetHashCode() : 0);
            result = (result * 397) ^ (ModuleName != null ? ModuleName.GetHashCode() : 0);
            result = (result * 397) ^ (User != null ? User.GetHashCode() : 0);
            return result;
        }

        #endregion Equals

        public override string ToString()
        {
            return Key;
        }

        private const char Separator = Daltedor.Harmony.Utils.MailUtils.LocationDataSeparator;
        private const char PreviousVersionSeparator = '^';
        private const char OldVersionSeparator = '?';
        private const int OriginalLength = 3;
    }
}
