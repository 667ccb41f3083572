/*
 * Tests ToolLicense. CheckLicense grants none of the listed function levels, stores its result in
 * the static CurrentLicenseLevel and leaves RestDays at zero or below. LicenseRequest writes a
 * request file containing the given description.
 */
using System.IO;
using CommonData;
using Xunit;
using Level = dntlic.Licence.Level;

namespace Base.Tests
{
    public class ToolLicenseTests
    {
        [Fact]
        public void CheckLicense_RefusesEveryFunctionLevel()
        {
            Level level = new ToolLicense().CheckLicense();

            Assert.DoesNotContain(level, new[] { Level.Basic, Level.Extended, Level.Service, Level.MUCCfg });
            Assert.Equal(level, ToolLicense.CurrentLicenseLevel);
            Assert.True(ToolLicense.RestDays <= 0);
        }

        [Fact]
        public void LicenseRequest_WritesTheRequestFile()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".req");
            try
            {
                new ToolLicense().LicenseRequest(path, "workshop PC");

                string text = File.ReadAllText(path);
                Assert.Contains("MUCset", text);
                Assert.Contains("workshop PC", text);
            }
            finally { File.Delete(path); }
        }
    }
}
