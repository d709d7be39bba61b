/*
 * Supplies the legacy ICertificatePolicy callback that the framework calls to validate a server
 * certificate during the TLS handshake. The reported problem code is turned into its unsigned
 * 32-bit form and compared against the named status constants. Recognized failures get a console
 * line describing them. The method returns true only when the code is zero, so any reported
 * problem rejects the connection. Both service facades install it process-wide through
 * ServicePointManager before each service call.
 */
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Minovia.SantanderCommunication.BL
{
    class AcceptAllCertificatesPolicy : ICertificatePolicy
    {
        /// <summary>
        /// Held as long so these values, which are above int.MaxValue, can be compared with the
        /// widened problem code computed in CheckValidationResult.
        /// </summary>
        private const long CertEXPIRED = 0x800B0101;
        private const long CertVALIDITYPERIODNESTING = 0x800B0102;
        private const long CertROLE = 0x800B0103;
        private const long CertPATHLENCONST = 0x800B0104;
        private const long CertCRITICAL = 0x800B0105;
        private const long CertPURPOSE = 0x800B0106;
        private const long CertISSUERCHAINING = 0x800B0107;
        private const long CertMALFORMED = 0x800B0108;
        private const long CertUNTRUSTEDROOT = 0x800B0109;
        private const long CertCHAINING = 0x800B010A;
        private const long CertREVOKED = 0x800B010C;
        private const long CertUNTRUSTEDTESTROOT = 0x800B010D;
        private const long CertREVOCATION_FAILURE = 0x800B010E;
        private const long CertCN_NO_MATCH = 0x800B010F;
        private const long CertWRONG_USAGE = 0x800B0110;
        private const long CertUNTRUSTEDCA = 0x800B0112;

        public bool CheckValidationResult(ServicePoint sPoint, X509Certificate cert, WebRequest wRequest, int certProb)
        {
            // certProb arrives as a signed int, so these status codes come in negative; the uint
            // cast followed by widening yields the positive form, e.g. -2146762495 becomes
            // 0x800B0101, which matches CertEXPIRED.
            long certificateResult = (uint)certProb & 0xffffffffL;
            switch (certificateResult)
            {
                // Zero means the framework reported no problem, so nothing is logged.
                case 0:
                    break;
                case CertEXPIRED:
                    Console.WriteLine("SSL Handshake failed due to server ca cert has expired.");
                    break;
                case CertCRITICAL:
                    Console.WriteLine("SSL Handshake failed due to server critical extension.");
                    break;
                case CertMALFORMED:
                    Console.WriteLine("SSL Handshake failed due to malformed server cert.");
                    break;
                case CertCN_NO_MATCH:
                    Console.WriteLine("SSL Handshake failed due to mismatch between hostname in url and cn in server cert.");
                    break;
                case CertUNTRUSTEDROOT:
                    Console.WriteLine("SSL Handshake failed due to untrusted root cert on client.");
                    break;
                case CertUNTRUSTEDCA:
                    Console.WriteLine("SSL Handshake failed due to untrusted CA on client.");
                    break;
                case CertREVOKED:
                    Console.WriteLine("SSL Handshake failed due to CA cert revoked by client.");
                    break;
                // Any code not matched above lands here, including several declared constants, and
                // is printed in decimal.
                default:
                    Console.WriteLine("SSL Handshake failed due to unknown status (" + Convert.ToString(certificateResult) + "). Try importing server CA cert and validate it manually in certificate store.");
                    break;
            }
            // Only zero returns true, so every logged case, known or unknown, rejects the
            // certificate.
            return certificateResult == 0;
        }
    }
}
