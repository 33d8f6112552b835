/*
 * Holds one resolved mail property as public fields, with optional name-value attributes and a
 * property-set GUID.
 */
namespace com.daltedor.obvaro.data
{
    public class MailProperty
    {
        public int Id;
        public string Name;
        public string Value;
        public string Type;
        public Attribute[] Attributes;
        public System.Guid PropertiesSetId;

        public class Attribute
        {
            public string Name;
            public string Value;
        }
    }
}
