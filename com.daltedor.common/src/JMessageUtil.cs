namespace com.daltedor.common
{
	/// <summary>
	/// Reads a message of an NLS messages class (its public static string field of that name).
	/// </summary>
	public static class JMessageUtil
	{
		/// <summary>The message, or null without a messages class or such a message.</summary>
		public static string getMessage(java.lang.Class messages, string key)
		{
			if (messages == null || key == null)
			{
				return null;
			}
			System.Reflection.FieldInfo field = messages.type().GetField(key, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
			return field != null && field.FieldType == typeof(string) ? (string)field.GetValue(null) : null;
		}
	}
}
