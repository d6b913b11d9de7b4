/*
 * Builds a response byte by byte and checks that the parser, after a TXT record holding two
 * length-prefixed strings, still lands on the SRV record that follows. The TXT record reports only
 * its first string.
 */
using System.Collections.Generic;
using System.Text;
using cytanor.mdns;
using cytanor.mdns.record;
using Xunit;

namespace tests.core
{
    // A multicast DNS response as a service announces itself: its TXT record with two strings, then its SRV record.
    public class MdnsMessageTests
    {
        [Fact]
        public void TheRecordAfterATxtRecordOfTwoStringsIsRead()
        {
            // This is the 12-byte header: id 0, flags 0x8400 (response, authoritative), no
            // questions, two answers and no other records.
            var b = new List<byte> { 0, 0, 0x84, 0, 0, 0, 0, 2, 0, 0, 0, 0 };
            // Each label is written as a length byte followed by its characters, and a zero byte
            // ends the name; no compression pointers are used.
            void Name(params string[] labels)
            {
                foreach (var l in labels) { b.Add((byte)l.Length); b.AddRange(Encoding.ASCII.GetBytes(l)); }
                b.Add(0);
            }
            // type, class IN with the cache-flush bit, TTL 120, data length
            void Header(int type, int length) => b.AddRange(new byte[] { 0, (byte)type, 0x80, 1, 0, 0, 0, 120, 0, (byte)length });
            Name("printer", "_http", "_tcp", "local");
            // The data length is 8 because each string is a length byte 3 plus three characters.
            Header(16, 8);
            b.AddRange(Encoding.ASCII.GetBytes("\u0003a=1\u0003b=2"));
            Name("printer", "_http", "_tcp", "local");
            // The SRV data is priority, weight and port at two bytes each, then "host.local" as a
            // name of 1+4+1+5+1 = 12 bytes.
            Header(33, 6 + 12);
            // The port bytes 0x1f90 give 8080.
            b.AddRange(new byte[] { 0, 0, 0, 0, 0x1f, 0x90 });
            Name("host", "local");
            var bytes = b.ToArray();

            var answers = Message.fromByteArray(bytes, bytes.Length).getAnswers();

            Assert.Equal(2, answers.size());
            Assert.Equal("a=1", ((TxtRecord)answers.get(0)).getText());
            var srv = Assert.IsType<SrvRecord>(answers.get(1));
            Assert.Equal("printer._http._tcp.local.", srv.getName());
            Assert.Equal(8080, srv.getPort());
            Assert.Equal("host.local.", srv.getTarget());
        }
    }
}
