using cytanor.usersandgroups.api.user;
using Xunit;

namespace tests.core
{
    // User names: the domain part before the first slash (either slash kind) is cut; blank names are invalid.
    public class UserNameTests
    {
        [Fact]
        public void RemovesDomainAndRejectsBlankNames()
        {
            Assert.Equal("b/c", UserNameUtils.removeDomain("a\\b/c"));
            Assert.Equal("plain", UserNameUtils.removeDomain("plain"));
            Assert.False(UserNameUtils.isValid("   "));
            Assert.Throws<java.lang.IllegalArgumentException>(() => UserNameUtils.throwIfInvalid(null));
        }
    }
}
