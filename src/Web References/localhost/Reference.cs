using System.Configuration;
using System.Data;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace WebApplication2.localhost
{
    /// <summary>
    /// Client proxy of WebService1; the address comes from the WebApplication2_localhost_WebService1 setting.
    /// </summary>
    [WebServiceBinding(Name = "WebService1Soap", Namespace = "http://tempuri.org/")]
    public class WebService1 : SoapHttpClientProtocol
    {
        public WebService1()
        {
            Url = ConfigurationManager.AppSettings["WebApplication2_localhost_WebService1"];
        }

        [SoapDocumentMethod("http://tempuri.org/CC_NPOCS_DEV_공지사항조회")]
        public DataTable CC_NPOCS_DEV_공지사항조회(string 회사코드)
        {
            return (DataTable)Invoke("CC_NPOCS_DEV_공지사항조회", new object[] { 회사코드 })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/SelectCertificates")]
        public DataTable SelectCertificates(string certs_drive)
        {
            return (DataTable)Invoke("SelectCertificates", new object[] { certs_drive })[0];
        }
    }
}
