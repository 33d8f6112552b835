namespace com.daltedor.sharepoint.services
{
    public sealed partial class SharePointListDataReader
    {
        /// <summary>
        /// Loads the current row's raw values once per row: each column is read from the row
        /// attribute "ows_" + field name; a missing attribute leaves the value null.
        /// </summary>
        private void ReadValues()
        {
            if (_valuesRead)
                return;
            _valuesRead = true;

            if (_dataNode == null || _dataNode.Attributes == null)
                return;

            for (int i = 0; i < _rawValues.Length; i++)
            {
                var attr = _dataNode.Attributes["ows_" + GetName(i)];
                _rawValues[i] = attr != null ? attr.Value : null;
            }
        }
    }
}
