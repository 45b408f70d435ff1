using System.Net;

namespace Collector
{
    /// <summary>
    /// The connection to the vSphere web service of one ESXi host, https://host/sdk; cb is the SDK's
    /// connection helper.
    /// </summary>
    public class ESXIConnect
    {
        public VimApi.ConnectionHelper cb;

        public ESXIConnect(string sHostName, string sUserName, string sPassWord)
        {
            // The ESXi service answers on https with its own certificate.
            ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();
            cb = new VimApi.ConnectionHelper("https://" + sHostName + "/sdk", sUserName, sPassWord);
        }
    }
}
