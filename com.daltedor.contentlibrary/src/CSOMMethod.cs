/*
 * XML Method element for a call on an object path; its arguments live in a lazily created list and
 * serialize as Parameters. The setter replaces the list, AddParam appends to it, and a method with
 * no arguments added emits no Parameters element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace com.daltedor.contentlibrary
{
    [XmlType("Method")]
    public class CSOMMethod : CSOMObjectPath
    {
        private List<object> _parameters = null;

        public CSOMMethod()
        {
        }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlArray]
        [XmlArrayItem(typeof(CSOMParameter))]
        public object[] Parameters {
            get {
                if (_parameters == null) return null;
                // Returns a copy; editing it leaves the stored list unchanged.
                return _parameters.ToArray();
            }
            set {
                if (_parameters == null) _parameters = new List<object>();
                else _parameters.Clear();

                _parameters.AddRange(value);
            }
        }

        public void AddParam(string type, object value)
        {
            if (_parameters == null) _parameters = new List<object>();
            CSOMParameter param = new CSOMParameter();
            param.Type = type;
            // Booleans go out lowercase (true becomes "true", not "True"); other values use
            // ToString, so a null value throws.
            param.Value = value is bool ? value.ToString().ToLower() : value.ToString();
            _parameters.Add(param);
        }

        public void AddParam(object p)
        {
            if (_parameters == null) _parameters = new List<object>();
            _parameters.Add(p);
        }
    }
}
