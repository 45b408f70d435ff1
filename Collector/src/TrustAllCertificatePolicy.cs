/*
 * A certificate policy whose CheckValidationResult returns true for every certificate, request and
 * problem code, so any check made through it accepts.
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Collector
{
    public class TrustAllCertificatePolicy : ICertificatePolicy
    {
        public TrustAllCertificatePolicy()
        { }

        public bool CheckValidationResult(ServicePoint sp, X509Certificate cert,
                WebRequest req, int problem)
        {
            return true;
        }
    }
}
