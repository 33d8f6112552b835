/*
 * Defines a Java-style enum of four sharing access levels, with ordinals 0 to 3 in the order
 * MAKE_PUBLIC, EDIT, READ, DO_NOTHING. It converts between these levels and integer share-access
 * codes, and from the ad hoc default access setting. The static constructor creates each constant
 * once, so the == identity comparisons in toShareAccess and from give the right answer.
 */
using com.daltedor.configurations;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	[global::System.Serializable]
	public sealed class AccessLevel : global::java.lang.Enum
	{
		/// <summary>
		/// These integer share-access codes are separate from the ordinals: READ has code 1 but
		/// ordinal 2.
		/// </summary>
		private const int ACCESS_TYPE_READ = 1;
		private const int ACCESS_TYPE_EDIT = 2;
		private const int ACCESS_TYPE_SHARE = 3;

		private static AccessLevel _makePublic;

		private static AccessLevel _edit;

		private static AccessLevel _read;

		private static AccessLevel _doNothing;

		private static AccessLevel[] _values;

		private AccessLevel(string name, int ordinal) : base(name, ordinal)
		{
		}

		static AccessLevel()
		{
			_makePublic = new AccessLevel("MAKE_PUBLIC", 0);
			_edit = new AccessLevel("EDIT", 1);
			_read = new AccessLevel("READ", 2);
			_doNothing = new AccessLevel("DO_NOTHING", 3);
			_values = new AccessLevel[]
			{
				_makePublic,
				_edit,
				_read,
				_doNothing
			};
		}

		public static AccessLevel MAKE_PUBLIC
		{
			get { return _makePublic; }
		}

		public static AccessLevel EDIT
		{
			get { return _edit; }
		}

		public static AccessLevel READ
		{
			get { return _read; }
		}

		public static AccessLevel DO_NOTHING
		{
			get { return _doNothing; }
		}

		// The levels under the names the sharing dialog and the link operations use.
		public static AccessLevel Edit => _edit;
		public static AccessLevel Editable => _edit;
		public static AccessLevel Read => _read;
		public static AccessLevel Readonly => _read;
		public static AccessLevel View => _read;
		public static AccessLevel Public => _makePublic;
		public static AccessLevel DontShare => _doNothing;
		public static AccessLevel Unknown => _doNothing;

		public static AccessLevel from(int access)
		{
            // Codes 1, 2 and 3 map to READ, EDIT and MAKE_PUBLIC; any other int, such as 0 or -1,
            // yields DO_NOTHING.
            if(access == ACCESS_TYPE_READ){
                return READ;
            } else if(access == ACCESS_TYPE_EDIT){
                return EDIT;
            } else if (access == ACCESS_TYPE_SHARE)
            {
                return MAKE_PUBLIC;
            }
            else
            {
                return DO_NOTHING;

            }
        }

        public static int toShareAccess(AccessLevel level)
        {
            // This is the inverse of from(int). DO_NOTHING and null give -1, which from(int) turns
            // back into DO_NOTHING.
            if (level == AccessLevel.EDIT)
            {
                return ACCESS_TYPE_EDIT;
            }
            if (level == AccessLevel.READ)
            {
                return ACCESS_TYPE_READ;
            }
            if (level == AccessLevel.MAKE_PUBLIC)
            {
                return ACCESS_TYPE_SHARE;
            }
            else
            {
                return -1;
            }
        }

		public static AccessLevel from(AdHocShareDefaultAccess access)
		{
			// Only Edit maps to EDIT; every other value, null included, falls back to READ.
			if (AdHocShareDefaultAccess.Edit == access)
			{
				return EDIT;
			}
			return READ;
		}

		public static AccessLevel[] values()
		{
			// Returns a copy of the array so callers cannot reorder or replace entries in the
			// shared list of constants.
			return (AccessLevel[])_values.Clone();
		}

		public static AccessLevel valueOf(string str)
		{
			// Looks up a level by the constant name given in the static constructor, such as EDIT,
			// not by an alias property name like Editable.
			return (AccessLevel)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<AccessLevel>.Value, str);
		}
	}
}
