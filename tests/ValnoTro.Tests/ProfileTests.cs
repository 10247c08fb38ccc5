/*
 * Writes through one Xml and reads through another over the same file, checking that each typed
 * GetValue sees the latest stored text and otherwise falls back to its default.
 */
using System.IO;
using FAF.Common.Profile;
using Xunit;

namespace ValnoTro.Tests
{
    public class ProfileTests
    {
        [Fact]
        public void ValuesSetThroughOneXmlAreReadByAnotherOverTheSameFile()
        {
            string fileName = Path.Combine(StubUpdateServer.NewFolder(), ".xml");
            // The folder is new, so the file is absent and the default comes back.
            Assert.Equal("ko-KR", new Xml(fileName).GetValue("CONFIG", "DefaultCulture", "ko-KR"));

            Profile writer = new Xml(fileName);
            writer.SetValue("Update", "ListFile", "fileList.xml");
            writer.SetValue("CONFIG", "WebServerPort", 443);
            // Overwrites the same entry, so 8443 is read back.
            writer.SetValue("CONFIG", "WebServerPort", 8443);
            // Stored as "True", which bool.TryParse reads back.
            writer.SetValue("Mode", "IsNetDivision", true);

            Profile reader = new Xml(fileName);
            Assert.Equal("fileList.xml", reader.GetValue("Update", "ListFile", "default.xml"));
            Assert.Equal(8443, reader.GetValue("CONFIG", "WebServerPort", 443));
            Assert.True(reader.GetValue("Mode", "IsNetDivision", false));
            Assert.Equal("%APP_SERVER_SITE%", reader.GetValue("Update", "ClientUri", "%APP_SERVER_SITE%"));
        }
    }
}
