/*
 * Reads one Result element of a list update response and keeps its error text, its hexadecimal
 * error code and its z:row child.
 */
using System;
using System.Xml;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint.Utils {
    class CamlResponse {
        private uint _errorCode;
        private string _errorMsg;
        private XmlNode _updatedFields;

        public CamlResponse(XmlNode node) {
            parseResponse(node);
        }

        public bool isError() {
            return _errorCode != 0;
        }

        public long getErrorCode() {
            return _errorCode;
        }

        public string getErrorMessage() {
            return _errorMsg;
        }

        public string getAffectedID() {
            if (_updatedFields == null)
                return null;
            else {
                XmlAttribute attr = _updatedFields.Attributes["ows_ID"];
                return attr != null ? attr.Value : null;
            }
        }

        private void parseResponse(XmlNode node) {
            // Without a Result child, the error code stays 0, so isError is false and
            // getAffectedID returns null.
            XmlNode resultNode = node["Result"];
            if (resultNode == null)
                return;
            XmlNode errorText = resultNode["ErrorText"];
            if (errorText != null)
                _errorMsg = errorText.InnerText;
            XmlNode errorCode = resultNode["ErrorCode"];
            if (errorCode != null) {
                string code = errorCode.InnerText;
                // The text is parsed in base 16, so "0x1F" or "1F" gives 31, and "0x00000000"
                // means success.
                _errorCode = Convert.ToUInt32(code, 16);
            }
            _updatedFields = resultNode["z:row"];
        }

    }
}
