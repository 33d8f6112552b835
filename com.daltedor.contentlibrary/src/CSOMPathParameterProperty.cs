/*
 * XML Property entry inside a parameter: Name and Type attributes, Value as text, an ObjectPathId
 * reference and a list of typed Object children. Objects is a lazily created list exposed as an
 * array copy. It is filled either wholesale through the setter or one item at a time with
 * AddObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;

namespace com.daltedor.contentlibrary
{
    [XmlInclude(typeof(CSOMPropertyObject))]
    public class CSOMPathParameterProperty
    {
        private List<CSOMPropertyObject> _objects = null;

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Type { get; set; }

        [XmlText]
        public string Value { get; set; }

        /// <summary>
        /// With DefaultValue(0), XmlSerializer omits the attribute when the id is 0, so literal
        /// properties carry no ObjectPathId.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(0)]
        public int ObjectPathId { get; set; }

        [XmlElement("Object")]
        public CSOMPropertyObject[] Objects
        {
            get
            {
                if (_objects == null) return null;
                return _objects.ToArray();
            }
            set
            {
                if (_objects == null) _objects = new List<CSOMPropertyObject>();
                else _objects.Clear();

                _objects.AddRange(value);
            }
        }

        public void AddObject(string type, string val)
        {
            if (_objects == null) _objects = new List<CSOMPropertyObject>();
            CSOMPropertyObject obj = new CSOMPropertyObject();
            obj.Type = type;
            obj.Value = val;
            _objects.Add(obj);
        }
    }
}
