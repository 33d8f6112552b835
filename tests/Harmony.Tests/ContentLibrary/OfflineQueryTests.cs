using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Xml;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.contentlibrary.syncOffline.storage;
using Xunit;

namespace Harmony.Tests.ContentLibrary
{
    /// <summary>
    /// How a library view's CAML query becomes the SQL condition run against the offline copy of
    /// the library.
    /// </summary>
    public class OfflineQueryTests
    {
        private static string Sql(string caml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(caml);
            var lib = (VFContentLibrary)new LibraryStub().GetTransparentProxy();
            return new SQLQueryBuilder(lib).parseViewQuery(doc.DocumentElement).Trim();
        }

        [Fact]
        public void TextComparison_IsCaseInsensitiveAndEscapesApostrophes()
        {
            Assert.Equal("(UPPER(\"Title\")=UPPER('O''Neil') AND \"Title\" IS NOT NULL)",
                Sql("<Query><Where><Eq><FieldRef Name=\"Title\"/><Value Type=\"Text\"> O'Neil </Value></Eq></Where></Query>"));
        }

        [Fact]
        public void OrOfNumberAndMultiChoice_GivesRangeAndListEntryTests()
        {
            Assert.Equal("((\"Size\">'10' AND \"Size\" IS NOT NULL) OR (UPPER(\"Tags\") REGEXP '(.*;#)?RED\\ CAR(;#.*)?$'))",
                Sql("<Query><Where><Or>" +
                    "<Gt><FieldRef Name=\"Size\"/><Value Type=\"Number\">10</Value></Gt>" +
                    "<Eq><FieldRef Name=\"Tags\"/><Value Type=\"MultiChoice\">red car</Value></Eq>" +
                    "</Or></Where></Query>"));
        }

        [Fact]
        public void FolderFilterMapsToTheTypeColumnAndAnEmptyValueDropsTheComparison()
        {
            Assert.Equal("(\"$Type\" = 'folder')",
                Sql("<Query><Where><Eq><FieldRef Name=\"FSObjType\" /><Value Type=\"Text\">1</Value></Eq></Where></Query>"));
            Assert.Equal(string.Empty,
                Sql("<Query><Where><Eq><FieldRef Name=\"Title\"/><Value Type=\"Text\"></Value></Eq></Where></Query>"));
        }

        /// <summary>
        /// A library that knows three fields by name; every other call returns a default.
        /// </summary>
        private sealed class LibraryStub : RealProxy, IRemotingTypeInfo
        {
            public LibraryStub() : base(typeof(VFContentLibrary))
            {
            }

            public string TypeName { get; set; }

            public bool CanCastTo(Type fromType, object o)
            {
                return fromType.IsAssignableFrom(typeof(VFContentLibrary));
            }

            private static FieldDefinition Field(string name)
            {
                switch (name)
                {
                    case "Title": return new FieldDefinitionAdapter(name, name, false, false, false, true, FieldTypeEnum.SingleString, null);
                    case "Size": return new FieldDefinitionAdapter(name, name, false, false, false, true, FieldTypeEnum.Number, null);
                    case "Tags": return new FieldDefinitionAdapter(name, name, false, false, false, true, FieldTypeEnum.MultipleChoice, null);
                    default: return null;
                }
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                object result = call.MethodName == "getFieldDefinition" ? Field((string)call.InArgs[0])
                              : returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
