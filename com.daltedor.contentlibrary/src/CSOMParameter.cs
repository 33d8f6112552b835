/*
 * XML Parameter element carrying a typed argument: Type and TypeId as attributes, Value as text,
 * plus optional Property and Object children. Both child collections are private lists created on
 * first use and exposed as arrays that return copies, and an untouched list serializes no
 * children. AddProp builds Property entries either from a literal name, type and value, or as a
 * reference to another object path by id. AddObject appends array items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace com.daltedor.contentlibrary
{
    [XmlType("Parameter")]
    public class CSOMParameter
    {
        private List<object> _properties = null;
        private List<object> _objects = null;

        public CSOMParameter()
        { }

        [XmlAttribute]
        public string Type { get; set; }

        [XmlText]
        public string Value { get; set; }

        [XmlAttribute]
        public string TypeId { get; set; }

        [XmlElement("Property", typeof(CSOMPathParameterProperty))]
        public object[] Properties
        {
            get
            {
                if (_properties == null) return null;
                return _properties.ToArray();
            }
            set
            {
                if (_properties == null) _properties = new List<object>();
                else _properties.Clear();

                _properties.AddRange(value);
            }
        }

        [XmlElement("Object", typeof(CSOMArrayElement))]
        public object[] Objects
        {
            get
            {
                if (_objects == null) return null;
                return _objects.ToArray();
            }
            set
            {
                if(_objects == null) _objects = new List<object>();
                else _objects.Clear();

                _objects.AddRange(value);
            }
        }

        /// <summary>
        /// Accepts any object, but only CSOMArrayElement items match the Objects element mapping.
        /// </summary>
        public void AddObject(object obj)
        {
            if (_objects == null) _objects = new List<object>();
            _objects.Add(obj);
        }

        public void AddProp(string name, string type, object value)
        {
            if (_properties == null) _properties = new List<object>();
            CSOMPathParameterProperty prop = new CSOMPathParameterProperty();
            prop.Name = name;
            prop.Type = type;
            // A null value leaves Value unset, so the Property element gets no text.
            if(value != null)prop.Value = value.ToString();
            _properties.Add(prop);
        }

        public void AddProp(string name, int pathid)
        {
            if (_properties == null) _properties = new List<object>();
            CSOMPathParameterProperty prop = new CSOMPathParameterProperty();
            prop.Name = name;
            // Only Name and ObjectPathId are set, so the property points to another path instead
            // of holding a literal value.
            prop.ObjectPathId = pathid;
            _properties.Add(prop);
        }

        public void AddProp(CSOMPathParameterProperty property)
        {
            if (_properties == null) _properties = new List<object>();
            _properties.Add(property);
        }
    }
}
