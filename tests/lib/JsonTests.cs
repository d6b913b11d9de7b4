/*
 * Round-trips one LoginSettingsDescription sample through Json text, through EncodedWriter and
 * EncodedReader, and through Bon binary, each time comparing the text of what was read back with
 * the text of a fresh sample. Sample builds a new object on every call, so the checks rest on
 * serialised text rather than on object identity. A last test shows which malformed input Json
 * rejects and which lax forms it still accepts.
 */
using cytanor.lib.io;
using cytanor.lib.json;
using cytanor.usersandgroups.api.ui.fields.user;
using ikvm.@internal;
using Xunit;

namespace tests.lib
{
    // JSON: text and binary notation of the product's data objects, and the XOR-encoded form the
    // user and group files are stored in.
    public class JsonTests
    {
        private static LoginSettingsDescription Sample()
        {
            var logins = new java.util.ArrayList();
            // Quotes and a non-ASCII letter in the names test escaping both ways.
            logins.add(new LoginDescription("ldap", "password", "Ann \"A\" Lee", "#ff0000", "ann", "Ann Lee ü", true));
            return new LoginSettingsDescription(logins, "System");
        }

        [Fact]
        public void TextRoundTripKeepsNestedBeans()
        {
            string text = new Json().toJson(Sample());
            var back = (LoginSettingsDescription)new Json().fromJson(text, ClassLiteral<LoginSettingsDescription>.Value);
            var login = (LoginDescription)back.getLogins().get(0);
            Assert.Equal("Ann \"A\" Lee", login.getDisplayName());
            Assert.Equal("Ann Lee ü", login.getLoginDisplayName());
            // Writing the read object again must give the same text, so no field is lost or
            // changed.
            Assert.Equal(text, new Json().toJson(back));
        }

        [Fact]
        public void EncodedStreamRoundTrip()
        {
            var bytes = new FastByteArrayOutputStream();
            var writer = new EncodedWriter(bytes);
            new Json().toJson(Sample(), writer);
            writer.close();
            string plain = new Json().toJson(Sample());
            // "ldap" from Sample serves as a probe: it must not appear in the encoded bytes.
            Assert.DoesNotContain("ldap", System.Text.Encoding.UTF8.GetString(bytes.toByteArray()));
            var reader = new EncodedReader(new FastByteArrayInputStream(bytes.toByteArray()));
            var back = new Json().fromJson(reader, ClassLiteral<LoginSettingsDescription>.Value);
            Assert.Equal(plain, new Json().toJson(back));
        }

        [Fact]
        public void BinaryRoundTripReadsValuesInSequence()
        {
            var bon = new Bon();
            var output = new FastByteArrayOutputStream();
            // Two values go back to back into one stream, so each fromBinary call must consume
            // exactly one value for the second read to start at the sample; the null element must
            // survive as null.
            bon.toBinary(new java.lang.Integer[] { java.lang.Integer.valueOf(7), java.lang.Integer.valueOf(-300), null }, output);
            bon.toBinary(Sample(), output);
            var input = new FastByteArrayInputStream(output.toByteArray());
            var ids = (java.lang.Integer[])bon.fromBinary(input, ClassLiteral<java.lang.Integer[]>.Value);
            Assert.Equal(new int?[] { 7, -300, null }, System.Array.ConvertAll(ids, i => i == null ? (int?)null : i.intValue()));
            var back = (LoginSettingsDescription)bon.fromBinary(input, ClassLiteral<LoginSettingsDescription>.Value);
            Assert.Equal(new Json().toJson(Sample()), new Json().toJson(back));
        }

        [Fact]
        public void MalformedTextIsRejected()
        {
            Assert.Throws<JsonException>(() => new Json().fromJson("{\"a\":\"open", ClassLiteral<java.util.Map>.Value));
            Assert.Throws<JsonException>(() => new Json().fromJson("{,\"a\":1}", ClassLiteral<java.util.Map>.Value));
            // A single-quoted key and a trailing comma are accepted, unlike an unterminated string
            // or a comma before the first member.
            var map = (java.util.Map)new Json().fromJson("{\"a\":1, 'b':[true,null],}", ClassLiteral<java.util.Map>.Value);
            Assert.Equal(1, ((java.lang.Integer)map.get("a")).intValue());
            Assert.Equal(2, ((java.util.List)map.get("b")).size());
        }
    }
}
