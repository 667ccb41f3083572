/*
 * Checks that CompareVersion orders dotted version strings, returning 1, -1 or 0 when the first is
 * above, below or equal to the second.
 */
using CommonData;
using Xunit;

namespace Base.Tests
{
    public class CommonResourcesTests
    {
        [Fact]
        public void CompareVersion_GatesOnFirmware2500()
        {
            Assert.Equal(1, CommonResources.CompareVersion("2.600", "2.500"));
            Assert.Equal(-1, CommonResources.CompareVersion("2.400", "2.500"));
            Assert.Equal(0, CommonResources.CompareVersion("2.500", "2.500"));
        }
    }
}
