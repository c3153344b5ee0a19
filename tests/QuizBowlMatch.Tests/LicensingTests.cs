/*
 * Checks that Licensing refuses a licence file, whether the file holds text or doesn't exist.
 * After a refusal it must report no licence: the minimum date, zero users, zero licences and an
 * empty user name for index 0.
 */
using System;
using System.IO;
using QuizBowlMatch.ViewModel;
using Xunit;

namespace QuizBowlMatch.Tests
{
    public class LicensingTests
    {
        [Fact]
        public void LicenceFileIsRefusedAndLeavesNoLicence()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "licence text");
            Licensing licensing = new Licensing();

            Assert.False(licensing.ValidateLicense(path));
            File.Delete(path);
            AssertNoLicence(licensing);
        }

        [Fact]
        public void MissingFileIsRefusedWithoutException()
        {
            Licensing licensing = new Licensing();

            // A fresh GUID name gives a path that doesn't exist, and ValidateLicense must answer
            // false rather than throw.
            Assert.False(licensing.ValidateLicense(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())));
            AssertNoLicence(licensing);
        }

        private static void AssertNoLicence(Licensing licensing)
        {
            Assert.Equal(DateTime.MinValue, licensing.ExpiresOn);
            Assert.Equal(0, licensing.NumUsers);
            Assert.Equal(0, licensing.GetNumLicenses());
            Assert.Equal("", licensing.GetLicenseUser(0));
        }
    }
}
