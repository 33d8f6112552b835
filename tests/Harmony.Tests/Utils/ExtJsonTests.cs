using System.Collections.Generic;
using com.daltedor.utils;
using Xunit;

namespace Harmony.Tests.Utils
{
    /// <summary>
    /// The JSON reader/writer the Graph, notification and licence-status replies go through.
    /// </summary>
    public class ExtJsonTests
    {
        [Fact]
        public void DottedPathsAndTypedGettersReadParsedReplies()
        {
            var json = "{\"d\":{\"LoginName\":\"i:0#.f|membership|a@b.com\"},\"a.b\":\"flat\",\"n\":5,\"big\":5000000000,"
                       + "\"ok\":true,\"s\":\"true\",\"value\":[{\"id\":\"x\"},{\"id\":\"y\"}]}";
            var obj = json.readJson();

            Assert.Equal("i:0#.f|membership|a@b.com", obj.getString("d.LoginName"));
            Assert.Null(obj.getString("a.b"));
            Assert.Equal("flat", obj.getString("a.b", false));
            Assert.Null(obj.get("d.Missing.Deeper"));
            Assert.Equal(5, obj.getInt("n"));
            Assert.Equal(5000000000L, obj.getLong("big"));
            Assert.Equal(7, obj.getLong("missing", 7));
            Assert.True(obj.getBool("ok"));
            Assert.False(obj.getBool("s"));
            var items = obj.getArray("value");
            Assert.Equal("y", ((IDictionary<string, object>)items[1]).getString("id"));
            Assert.Null("[1,2]".readJson());
            Assert.Equal(2, "[1,2]".readJsonArray().Length);
        }

        [Fact]
        public void BuiltObjectsSerializeAndReadBack()
        {
            var obj = ExtJson.CreateJsonObj().setMetadata("SP.Data.Item");
            obj["name"] = "a \"quoted\" value";
            obj["count"] = 3;
            obj.CreateJsonObj("child")["flag"] = false;

            var back = obj.toJsonString().readJson();

            Assert.Equal("a \"quoted\" value", back.getString("name"));
            Assert.Equal(3, back.getInt("count"));
            Assert.Equal("SP.Data.Item", back.getString("__metadata.type"));
            Assert.False(back.getBool("child.flag"));
            Assert.Equal("abc-1", "{ABC-1}".toJsonGuid());
            Assert.Equal("{abc}", "abc".fromJsonGuid());
        }
    }
}
