using System;
using System.Collections.Generic;

namespace Daltedor.Web.Script.Serialization
{
    // 
    // Summary:
    //     Provides the abstract class that custom converters derive from.
    public abstract class JavaScriptConverter
    {
        // 
        // Summary:
        //     When implemented in a derived class, gets a collection of the supported types.
        //
        // Returns:
        //     A collection of the supported types.
        public abstract IEnumerable<Type> SupportedTypes { get; }

        // 
        // Summary:
        //     When implemented in a derived class, deserializes the specified dictionary to
        //     an object of the specified type.
        //
        // Parameters:
        //   dictionary:
        //     The dictionary to deserialize.
        //
        //   type:
        //     The type of the resulting object.
        //
        //   serializer:
        //     The object that is performing the deserialization.
        //
        // Returns:
        //     The deserialized object.
        public abstract object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer);
        //
        // Summary:
        //     When implemented in a derived class, serializes the specified object graph into
        //     a object of name/value pairs.
        //
        // Parameters:
        //   obj:
        //     The object to serialize.
        //
        //   serializer:
        //     The object performing the serialization.
        //
        // Returns:
        //     An object of name/value pairs that represents the object graph.
        public abstract IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer);
    }
}
