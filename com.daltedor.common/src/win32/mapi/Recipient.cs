/*
 * Exposes one recipient kept in an OLE storage, reading its MAPI properties through the base
 * MapiObject by hex tag strings. getEmail picks an address from several properties depending on
 * the address type, and toString and isResolved both build on its result; setEmail overrides that
 * choice with a cached value.
 */
using System;
using ikvm.lang;

namespace com.daltedor.common.win32.mapi
{
	public class Recipient : global::com.daltedor.common.win32.mapi.MapiObject, global::com.daltedor.common.win32.mapi.IRecipient
	{
		private static readonly global::java.util.logging.Logger Log;

		private const int PROPERTIES_STREAM_HEADER_ATTACH_OR_RECIP = 8;

		private const string PR_DISPLAY_NAME = "3001";

		private const string PR_ADDRESS_TYPE = "3002";

		private const string PR_SMTP_EMAIL_ADDRESS = "39FE";

		private const string PR_EMAIL_ADDRESS = "3003";

		private const string PR_RECIPIENT_TYPE = "0C15";

		private const string PR_ORG_EMAIL_ADDR = "403E";

		private const int MAPI_TO = 1;

		private const int MAPI_CC = 2;

		private const int MAPI_BCC = 3;

		/// <summary>
		/// Set only through setEmail; when non-empty it replaces every property lookup in getEmail.
		/// </summary>
		private string _cachedEmail;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Recipient(org.eclipse.swt.@internal.ole.win32.IStorage storage) : base(storage)
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private string getAddressType()
		{
			return getMapiPropertyString(PR_ADDRESS_TYPE);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual string getDisplayName()
		{
			return getMapiPropertyString(PR_DISPLAY_NAME);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual string getEmail()
		{
			if (!global::com.daltedor.common.JTextUtil.IsNullOrEmpty(_cachedEmail))
			{
				return _cachedEmail;
			}
			string addressType = getAddressType();
			string email = null;
			// Address type "EX", matched ignoring case, tries the SMTP address, then the
			// organisation address, then the display name, stopping at the first non-empty one.
			if ("EX".Equals(addressType, StringComparison.OrdinalIgnoreCase))
			{
				email = getMapiPropertyString(PR_SMTP_EMAIL_ADDRESS);
				if (global::com.daltedor.common.JTextUtil.IsNullOrEmpty(email))
				{
					email = getMapiPropertyString(PR_ORG_EMAIL_ADDR);
				}
				if (global::com.daltedor.common.JTextUtil.IsNullOrEmpty(email))
				{
					email = getDisplayName();
				}
			}
			// Non-EX recipients, and EX recipients whose three lookups all came back empty, fall
			// back to the plain email address property.
			return !global::com.daltedor.common.JTextUtil.IsNullOrEmpty(email) ? email : getMapiPropertyString(PR_EMAIL_ADDRESS);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.daltedor.common.win32.mapi.RecipientType getRecipientType()
		{
			// 1, 2 and 3 match MAPI_TO, MAPI_CC and MAPI_BCC; anything else yields None.
			switch (getMapiPropertyInt32(PR_RECIPIENT_TYPE)) {
			case 1:
				{
					return global::com.daltedor.common.win32.mapi.RecipientType.To;
				}

			case 2:
				{
					return global::com.daltedor.common.win32.mapi.RecipientType.CC;
				}

			case 3:
				{
					return global::com.daltedor.common.win32.mapi.RecipientType.BCC;
				}

			default:
				{
					return global::com.daltedor.common.win32.mapi.RecipientType.None;
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override string toString()
		{
			string displayName = getDisplayName();
			string email = getEmail();
			if (!global::com.daltedor.common.JTextUtil.IsNullOrEmpty(displayName) && !displayName.Equals(email, StringComparison.OrdinalIgnoreCase))
			{
				return global::com.daltedor.common.JTextUtil.format("{0} <{1}>", new object[]{displayName, email});
			}
			return email;
		}

		protected internal override int getPropHeaderSize()
		{
			// Returns the same value as PROPERTIES_STREAM_HEADER_ATTACH_OR_RECIP as this class's
			// property header size.
			return 8;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool isResolved()
		{
			string email = getEmail();
			if (!email.StartsWith("/", StringComparison.Ordinal) && email.Contains("@"))
			{
				return true;
			}
			return false;
		}

		static Recipient()
		{
			Log = global::java.util.logging.Logger.getLogger(typeof(com.daltedor.common.win32.mapi.Recipient).FullName);
		}

		public virtual void setEmail(string email)
		{
			// Passing null or an empty string clears the override, so getEmail looks the address
			// up again.
			_cachedEmail = email;
		}
	}
}
