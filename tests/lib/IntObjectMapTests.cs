using cytanor.lib.list;
using Xunit;

namespace tests.lib
{
    // The int-keyed map under the report elements' property maps (TypedValueMap) and the PDF offset table.
    public class IntObjectMapTests
    {
        [Fact]
        public void PuttingAKeyAgainPastARemovedSlotReplacesItsValue()
        {
            var map = new IntObjectMap();
            // 16 follows 1 on the same probe chain of the 15 slots; removing 1 leaves a removed slot before it.
            map.put(1, "a");
            map.put(16, "b");
            map.remove(1);
            Assert.Equal("b", map.put(16, "c"));
            Assert.Equal(1, map.size());
            map.remove(16);
            Assert.Null(map.get(16));
        }
    }
}
