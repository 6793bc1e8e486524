/*
 * Demonstrates reading a stored procedure's rows one at a time through a DbDataReader. The first
 * request fills the country, address type and civil state lists. A click calls PersonsByCountry
 * with the country and address type, then scans for the first row whose civilstateID equals the
 * chosen civil state. It copies that row's names into the text boxes and reports the row's 1-based
 * position. Once a reader is open, it is closed whether rows exist, the scan stops early, or
 * reading throws.
 */
using System;
using System.Data;
using System.Data.Common;

using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using EasyBuildSQL;

namespace webSample1
{
	/// <summary>
	/// Summary description for ReadRecordFromSP.
	/// </summary>
	public class frmReadRecordFromSP : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox txtFirstName;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox txtLastName;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.DropDownList cboAddressType;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.DropDownList cboCountry;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.DropDownList cboCivilState;
        protected System.Web.UI.WebControls.Button btnRead;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.TextBox txtResult;

		protected void Page_Load(object sender, System.EventArgs e)
		{
            // The lists are bound only on the first request, so the three selections survive
            // postbacks.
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


                ebQuery Query3 = new ebQuery(Global.Credentials);
                Query3.AddSQL("SELECT * FROM civil_state");
                DataSet DS3 = Query3.OpenDataSet();

                cboCivilState.DataSource = DS3.Tables[0];
                cboCivilState.DataTextField = "state_descrip";
                cboCivilState.DataValueField = "civilstateID";
                cboCivilState.DataBind();
                cboCivilState.SelectedValue = "1";

            }
		
		}

        protected void btnExecSP_Click(object sender, EventArgs e)
        {

            ebStoredProc SP1 = new ebStoredProc("PersonsByCountry", Global.Credentials);
            SP1.AddParameter("COUNTRYID", DbType.Int32).Value = cboCountry.SelectedValue;
            SP1.AddParameter("ADDRESTYPE", DbType.Int16).Value = cboAddressType.SelectedValue;

            // Both name boxes are cleared first, so a search with no match leaves them empty
            // rather than showing the previous person.
            this.txtFirstName.Text = String.Empty;
            this.txtLastName.Text = String.Empty;

            DbDataReader R1 = SP1.OpenDataReader();
            // Count1 counts the rows read so far and so gives the 1-based position of the match.
            // For example, a match on the third row reports 3.
            int Count1 = 0;
            if (R1 == null)
            {
                this.txtResult.Text = SP1.ErrorSQL;
            }
            else if(R1.HasRows)
            {

                // The finally block closes the reader even if reading or conversion throws, or the
                // loop breaks.
                try
                {

                    while(R1.Read())
                    {
                        Count1 += 1;

                        // The civilstateID is converted to an integer and back to text so it can
                        // be compared with the dropdown's string value. For example, 2 becomes "2"
                        // and matches an item whose value is "2". If no row matches, the name
                        // boxes stay empty and txtResult keeps its previous text.
                        if (ebField.AsInteger(R1["civilstateID"]).ToString() == cboCivilState.SelectedValue)
                        {
                            this.txtLastName.Text = ebField.AsString(R1["lastname"]);
                            this.txtFirstName.Text = ebField.AsString(R1["firstname"]);

                            this.txtResult.Text = "The first person encountered was in the record: " + Count1.ToString();
                            // break stops at the first match, so later matching rows are not
                            // examined.
                            break;
                        }

                    }

                }
                finally
                {
                    R1.Close();
                }

            }
            else
            {
                // With no rows, the reader is closed straight away and nothing is reported.
                R1.Close();
            }

        }
	}
}
