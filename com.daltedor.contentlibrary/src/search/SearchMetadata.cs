/*
 * Describes a search property: its name, description, retrievable and queryable flags, a type name
 * such as the listed constants, and an optional display name.
 */
namespace com.daltedor.contentlibrary.search
{
    public class SearchMetadata {
		public const string StringType = "System.String";
		public const string GuidType = "System.Guid";
		public const string BooleanType = "System.Boolean";
		public const string DoubleType = "System.Double";
		public const string DateTimeType = "System.DateTime";
		public const string Int64Type = "System.Int64";

		public readonly string name;
		public readonly string description;
		public readonly bool isRetrievable;
		public readonly bool isQueriable;
		public readonly string type;
		public readonly string extDisplayName;

		public SearchMetadata(string name, string description, bool isRetrievable, bool isQueryable, string type) : this(name, description, isRetrievable, isQueryable, type, null) {
		}

		/// <summary>
		/// Creates a new SearchMetadata
		/// </summary>
		public SearchMetadata(string name, string description, bool isRetrievable, bool
		isQueryable, string type, string extDisplayName){
			this.name = name;
			this.description = description;
			this.isRetrievable = isRetrievable;
			this.isQueriable = isQueryable;
			// string.Intern throws on null, so a type must always be given.
			this.type = string.Intern(type);
			this.extDisplayName = extDisplayName;
		}

		public override bool Equals(object obj) {
			SearchMetadata that = obj as SearchMetadata;
			if (that == null)
				return false;

			// Only name and type count here, so instances that differ only in description, flags
			// or display name compare equal.
			return that.name == name && that.type == type;
		}

		public override int GetHashCode() {
			// Hashing the name alone agrees with Equals, since equal instances share a name; a
			// null name throws here.
			return name.GetHashCode();
		}
    }
}
