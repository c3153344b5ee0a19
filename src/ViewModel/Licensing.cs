using Portable.Licensing;
using Portable.Licensing.Validation;
using QuizBowlMatch.Utilities;
using System;
using System.IO;

namespace QuizBowlMatch.ViewModel
{
    /// <summary>
    /// Holds the licence the program has validated. Until one validates, it answers "no licence":
    /// ExpiresOn is DateTime.MinValue, with no users, no licences and no licence user.
    /// </summary>
    class Licensing
    {
        private Licensee mLicensee = new Licensee();

        public DateTime ExpiresOn
        {
            get { return mLicensee.ExpiresOn; }
        }
        public int NumUsers
        {
            get { return mLicensee.NumUsers; }
        }
        public int GetNumLicenses()
        {
            return (mLicensee.ValidLicense) ? 1 : 0;
        }
        public string GetLicenseUser(int id)
        {
            if (mLicensee.ValidLicense && id == 0) return mLicensee.CustomerName;
            return "";
        }
        /// <summary>
        /// Keeps the file's licence only when the licensing library validates it; a missing or
        /// unreadable file is refused the same way, and the licence held so far stays.
        /// </summary>
        public bool ValidateLicense(string filename)
        {
            License license;
            try
            {
                license = License.Load(File.ReadAllText(filename));
            }
            catch (Exception)
            {
                return false;
            }
            if (LicenseValidator.Validate(license) == false) return false;
            mLicensee = new Licensee
            {
                ValidLicense = true,
                CustomerName = license.CustomerName,
                NumUsers = license.NumUsers,
                ExpiresOn = license.ExpiresOn
            };
            return true;
        }
    }
}
