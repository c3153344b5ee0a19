// Stand-in for the outside licensing library, which no package registry reachable here serves.
// It refuses every licence: it holds no product key to verify a licence's signature with, so
// validation always reports a failure. It has only the members that Licensing calls.
using System;

namespace Portable.Licensing
{
    public class License
    {
        public string CustomerName { get; }
        public int NumUsers { get; }
        public DateTime ExpiresOn { get; }

        /// <summary>
        /// Takes the licence file's text; the stand-in reads nothing from it, since no licence
        /// passes its validation.
        /// </summary>
        public static License Load(string text)
        {
            return new License();
        }
    }
}

namespace Portable.Licensing.Validation
{
    public static class LicenseValidator
    {
        /// <summary>
        /// Always false: there is no product key to verify the licence's signature with.
        /// </summary>
        public static bool Validate(License license)
        {
            return false;
        }
    }
}
