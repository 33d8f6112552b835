/*
 * A metadata value typed as multi-line; both constructors pass straight to MetaDataValue.
 */
using Obvaro.SDK;

namespace com.daltedor.sharepoint.sidebar.services
{
	public class MultiLineMetaDataValue : MetaDataValue
	{
		public MultiLineMetaDataValue(string val, string[] destFields) : base(val, destFields)
		{
		}

		public MultiLineMetaDataValue(string val) : this(val, null)
		{
		}
	}
}
