/*
 * Lists rows from the web service's SelectCertificates call in the gvList grid. It first shows the
 * rows for an empty drive string on the initial load, then the rows for the certs_drive text on
 * each btnSubmit click.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebApplication2
{
    public partial class CallSample : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if(!this.IsPostBack)
            {
                BindList("");
            }
        }

        protected void BindList(string certs_drive)
        {
            localhost.WebService1 서비스 = new localhost.WebService1();
            DataTable dt = 서비스.SelectCertificates(certs_drive);

            // When the service returns null, gvList is not rebound.
            if(dt!=null)
            {
                gvList.DataSource = dt;
                gvList.DataBind();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            BindList(certs_drive.Text);
        }
    }
}
