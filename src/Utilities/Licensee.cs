/*
 * Holds license details (customer, seat count, machine, product type, email, expiry) and a
 * validity flag; the constructor sets none of them.
 */
using System;
using Portable.Licensing;
using Portable.Licensing.Validation;

namespace QuizBowlMatch.Utilities
{
    internal class Licensee
    {
        public bool ValidLicense;
        public int NumUsers;
        public string CustomerName;
        public string Password;
        public string MachineId;
        public string ProductType;
        public string Email;
        public DateTime ExpiresOn;

        public Licensee()
        {
     
        }
    }
}
