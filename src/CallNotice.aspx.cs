/*
 * Lists rows from a web-service call in the gvList grid. It first shows the rows for an empty 회사코드
 * on the initial load, then the rows for whatever is typed into txt회사코드 on each btnSubmit click.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebApplication2
{
    public partial class CallNotice : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if(!this.IsPostBack)
            {
                BindList("");
            }
        }

        protected void BindList(string 회사코드)
        {
            localhost.WebService1 서비스 = new localhost.WebService1();
            DataTable dt = 서비스.CC_NPOCS_DEV_공지사항조회(회사코드);

            // On a null result the grid is simply not rebound.
            if(dt!=null)
            {
                gvList.DataSource = dt;
                gvList.DataBind();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            BindList(txt회사코드.Text);
        }
    }
}
