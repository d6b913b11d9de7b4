/*
 * Pins the URL path and parameter coding and the password encryption with fixed expected strings,
 * each checked in both directions where the API allows.
 */
using cytanor.lib.util;
using Xunit;

namespace tests.lib
{
    // The lib rules the server rests on: URL path/parameter coding of every request, and the
    // reversible encryption of stored passwords.
    public class EncodingTests
    {
        [Fact]
        public void UrlPathsAndParametersRoundTrip()
        {
            Assert.Equal("/reports/a%20b%25/%C3%A4.rpt", EncodingFunctions.encodeUrlPath("/reports/a b%/ä.rpt"));
            Assert.Equal("/reports/a b%/ä.rpt", EncodingFunctions.decodeUrlPath("/reports/a%20b%25/%C3%A4.rpt"));
            Assert.Equal("a%2Fb%26c%3Dd%20e", EncodingFunctions.encodeUrlParameter("a/b&c=d e"));
            // Path decoding keeps "+" as it is, while parameter decoding below turns it into a
            // space, so the two decoders are not interchangeable.
            Assert.Equal("a+b", EncodingFunctions.decodeUrlPath("a+b"));
            Assert.Equal("a b/€", EncodingFunctions.decodeUrlParameter("a+b%2F%E2%82%AC"));
        }

        [Fact]
        public void EncryptedValuesDecryptAndPlainValuesPassThrough()
        {
            string secret = "pässwörd-123";
            string first = Encryption.encrypt(secret);
            Assert.StartsWith("00", first);
            // Two encryptions of one value differ, so stored values can't be compared by their
            // encrypted form; text without the encrypted form comes back unchanged, and null gives
            // an empty string.
            Assert.NotEqual(first, Encryption.encrypt(secret));
            Assert.Equal(secret, Encryption.decrypt(first));
            Assert.Equal("plain", Encryption.decrypt("plain"));
            Assert.Equal("", Encryption.decrypt(null));
        }
    }
}
