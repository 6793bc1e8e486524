/*
 * Lists people filtered by country and address type. On the first request Page_Load fills both
 * drop-down lists from lookup tables and preselects value "1" in each. The button handler then
 * binds the chosen IDs as parameters of a join over person, address and lookup tables. It shows
 * the rows in GridView1, or the query error in txtResult.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EasyBuildSQL;

namespace webSample1
{
    public partial class frmOpenQuery : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The lists are bound only on the first request. On postbacks the items and the user's
            // choice come back from view state, and rebinding here would reset the selection
            // before the click handler reads it.
            if(this.Page.IsPostBack == false)
            {
                ebQuery q = new ebQuery(Global.Credentials);
                q.AddSQL("SELECT * FROM country");
                var ds = q.OpenDataSet();
                cboCountry.DataSource = ds.Tables[0];
                cboCountry.DataTextField = "country_name";
                cboCountry.DataValueField = "countryID";
                cboCountry.DataBind();
                cboCountry.SelectedValue = "1";
                ebQuery q1 = new ebQuery(Global.Credentials);
                q1.AddSQL("SELECT * FROM address_type");
                var ds1 = q1.OpenDataSet();
                cboAddressType.DataSource = ds1.Tables[0];
                cboAddressType.DataTextField = "type_descrip";
                cboAddressType.DataValueField = "addresstypeID";
                cboAddressType.DataBind();
                cboAddressType.SelectedValue = "1";
            }
        }
    
        protected void btnOpenSP_Click(object sender, EventArgs e)
        {
            var q = new ebQuery(Global.Credentials);
            q.AddSQL("SELECT p.personID, p.firstname, p.lastname, p.email, ");
            q.AddSQL("pa.street,pa.city, c.country_name, pa.phone, at.type_descrip, cs.state_descrip ");
            q.AddSQL("FROM person p ");
            q.AddSQL("INNER JOIN address_person ap ON p.personID = ap.personID ");
            q.AddSQL("INNER JOIN physical_address pa ON ap.addressID = pa.addressID ");
            q.AddSQL("INNER JOIN address_type at ON ap.addresstypeID = at.addresstypeID ");
            q.AddSQL("INNER JOIN civil_state cs ON p.civilstateID = cs.civilstateID ");
            q.AddSQL("INNER JOIN country c ON pa.countryID = c.countryID ");
            q.AddSQL("WHERE pa.countryID = ?COUNTRYID ");
            q.AddSQL("AND ap.addresstypeID = ?ADDRESTYPE ");
            // The values are the lists' DataValueField IDs. The parameter names match the
            // ?COUNTRYID and ?ADDRESTYPE markers without the question mark, and the ADDRESTYPE
            // spelling must stay the same in both places.
            q.AddParameter("COUNTRYID", System.Data.DbType.Int32, this.cboCountry.SelectedValue);
            q.AddParameter("ADDRESTYPE", System.Data.DbType.Int16, this.cboAddressType.SelectedValue);
            var ds = q.OpenDataSet();

            // A null DataSet marks a failed query. Binding the grid to null clears rows left from
            // an earlier click.
            if (ds == null)
            {
                txtResult.Text = q.ErrorSQL;
                this.GridView1.DataSource = null;
                this.GridView1.DataBind();
            }
            else
            {
                txtResult.Text = "Open Query OK";
                this.GridView1.DataSource = ds.Tables[0];
                this.GridView1.DataBind();
            }
        }
    }
}
