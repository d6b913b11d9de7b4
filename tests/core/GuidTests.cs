/*
 * Checks the text form of ids. A generated id is 25 characters long and parses back to an equal
 * id. Ids generated from the same number are equal, and ids from different numbers differ. Short
 * text is padded on the right with '0', while uppercase or null text is rejected.
 */
using cytanor.id;
using Xunit;

namespace tests.core
{
    // Ids of users, groups, notifications and store entries: 25 base-36 characters.
    public class GuidTests
    {
        [Fact]
        public void NewIdsAreValidAndRoundTripThroughTheirText()
        {
            GUID id = GUID.generateNew();
            Assert.Equal(25, id.toString().Length);
            Assert.Equal(id, GUID.valueOf(id.toString()));
            Assert.Equal(GUID.generateFor(7), GUID.generateFor(7));
            Assert.NotEqual(GUID.generateFor(7), GUID.generateFor(8));
        }

        [Fact]
        public void ShortIdsArePaddedAndOtherCharactersRejected()
        {
            Assert.Equal("abc0000000000000000000000", GUID.valueOf("abc").toString());
            Assert.Throws<java.lang.IllegalArgumentException>(() => GUID.valueOf("ABC"));
            Assert.Throws<java.lang.IllegalArgumentException>(() => GUID.valueOf(null));
        }
    }
}
