using System.Data;
using System.Web.Services;

namespace WebApplication2
{
    /// <summary>
    /// The SOAP service the CallNotice and CallSample pages call through the localhost web reference.
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class WebService1 : WebService
    {
        [WebMethod]
        public DataTable CC_NPOCS_DEV_공지사항조회(string 회사코드)
        {
            return new DBHelper().SelectData_공지사항(회사코드);
        }

        [WebMethod]
        public DataTable SelectCertificates(string certs_drive)
        {
            return new DBHelper().SelectData_Certificates(certs_drive);
        }
    }
}
