using Xunit;

namespace tests.report
{
    // Running a report (Engine.execute, for any export format) needs a licence: without one, and with the trial
    // request refused by the licence server, the engine refuses with LicenseInvalid (error 308).
    public class EngineLicenceTests
    {
        [Fact]
        public void ExecuteWithoutALicenceIsRefused()
        {
            var engine = cytanor.report.RenderDataCache.createEmptyEngine("pdf");
            engine.getArea(2).getSection(0).addText(0, 0, 4000, 400).addParagraph().addTextPart("x");
            var refused = Assert.ThrowsAny<System.Exception>(() => engine.execute());
            Assert.Contains("LicenseInvalid", refused.Message);
        }
    }
}
