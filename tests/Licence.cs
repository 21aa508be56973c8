/*
 * Checks the codes that Function.IsLicenceExist returns for a fresh temporary directory: 0 while
 * the directory or its licence.key is missing, 1 for plain text in the key, and 2 for a
 * base64-shaped key.
 */
using System.IO;
using draleviaCommon;
using Xunit;

namespace Tests
{
    public class Licence
    {
        [Fact]
        public void RefusesWhatItCannotVerify()
        {
            string dir = Path.Combine(Path.GetTempPath(), "licence-" + System.Guid.NewGuid());
            Assert.Equal(0, Function.IsLicenceExist(dir));
            Directory.CreateDirectory(dir);
            Assert.Equal(0, Function.IsLicenceExist(dir));
            File.WriteAllText(Path.Combine(dir, "licence.key"), "not a licence");
            Assert.Equal(1, Function.IsLicenceExist(dir));
            File.WriteAllText(Path.Combine(dir, "licence.key"), "AAECAwQFBgcICQ==");
            Assert.Equal(2, Function.IsLicenceExist(dir));
            // The recursive delete also removes the key file.
            Directory.Delete(dir, true);
        }
    }
}
