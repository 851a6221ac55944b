/*
 * Appends a fixed suffix to a string and returns its SHA-256 digest as uppercase hex.
 */
using System;
using System.Text;
using System.Security.Cryptography;
namespace EVRENIX
{
    public class clsThumPrint
    {
        private static string getSHA2(String input)
        {

            SHA256 Sha256 = new SHA256Managed();

            byte[] SrcByte1 = System.Text.Encoding.Default.GetBytes(input);
            byte[] DestByte1 = Sha256.ComputeHash(SrcByte1);
            string DesString1 = "";

            // Each byte becomes two hex digits, so the 32-byte digest gives 64 characters.
            for (int loop = 0; loop < DestByte1.Length; loop++)
            {
                DesString1 += DestByte1[loop].ToString("X2");
            }
            return DesString1;
        }
        public static string ThumbPrint(string input)
        {
            // The suffix is constant, so equal inputs give equal results.
            return getSHA2(input + "YOUR_THUMBPRINT_SALT_HERE");
        }
    }
}
