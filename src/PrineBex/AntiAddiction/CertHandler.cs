using System.Security.Cryptography.X509Certificates;
using UnityEngine.Networking;

namespace PrineBex.AntiAddiction
{
    /// <summary>
    /// 防沉迷请求的证书校验：服务器证书须能链到受信任的根证书
    /// </summary>
    public class CertHandler : CertificateHandler
    {
        protected override bool ValidateCertificate(byte[] certificateData)
        {
            using (var certificate = X509CertificateLoader.LoadCertificate(certificateData))
            using (var chain = new X509Chain())
            {
                // Builds the chain with the default policy; a false result makes the request end
                // with an error.
                return chain.Build(certificate);
            }
        }
    }
}
