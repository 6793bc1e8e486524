/*
 * Demonstrates reading a result set from the PersonsByCountry stored procedure. The country and
 * address type lists are bound on the first request with value "1" preselected. Each click passes
 * the two selections as parameters and binds the first returned table to the grid. When
 * OpenDataSet gives null, the click shows SP1.ErrorSQL and empties the grid instead.
 */
using System;
using System.Data;

using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using EasyBuildSQL;

using System.Data.SqlTypes;

namespace webSample1
{
	public class frmOpenSP : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.DropDownList cboAddressType;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.DropDownList cboCountry;
        protected System.Web.UI.WebControls.Button btnOpenSP;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.TextBox txtResult;
        protected System.Web.UI.WebControls.GridView GridView1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// The lists are bound only on the first request, so selections survive postbacks.
			if (!Page.IsPostBack) 
			{

				ebQuery Query1 = new ebQuery(Global.Credentials);
				Query1.AddSQL("SELECT * FROM country");
				DataSet DS1 = Query1.OpenDataSet();

				cboCountry.DataSource = DS1.Tables[0];
				cboCountry.DataTextField = "country_name";
				cboCountry.DataValueField = "countryID";
				cboCountry.DataBind();

				cboCountry.SelectedValue = "1";

				ebQuery Query2 = new ebQuery(Global.Credentials);
				Query2.AddSQL("SELECT * FROM address_type");
				DataSet DS2 = Query2.OpenDataSet();

				cboAddressType.DataSource = DS2.Tables[0];
				cboAddressType.DataTextField = "type_descrip";
				cboAddressType.DataValueField = "addresstypeID";
				cboAddressType.DataBind();

				cboAddressType.SelectedValue = "1";
			}
		}

        protected void btnOpenSP_Click(object sender, System.EventArgs e)
        {

            ebStoredProc SP1 = new ebStoredProc("PersonsByCountry", Global.Credentials);
            // These parameter names must match the procedure. The read-record page passes the same
            // two parameters.
            SP1.AddParameter("COUNTRYID", DbType.Int32).Value = this.cboCountry.SelectedValue;
            SP1.AddParameter("ADDRESTYPE", DbType.Int16).Value = this.cboAddressType.SelectedValue;

            DataSet DS1 = SP1.OpenDataSet();
            // Clearing the grid on failure keeps rows from an earlier search from appearing next
            // to the error.
            if (DS1 == null)
            {

                this.txtResult.Text = SP1.ErrorSQL;

                this.GridView1.DataSource = null;
                this.GridView1.DataBind();
            }
            else
            {
                this.txtResult.Text = "OPen OK";

                this.GridView1.DataSource = DS1.Tables[0];
                this.GridView1.DataBind();
            }

        }

	}
}
