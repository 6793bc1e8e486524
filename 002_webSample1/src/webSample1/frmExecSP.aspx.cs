/*
 * Demonstrates calling the NewPerson stored procedure with input parameters and one output
 * parameter. On the first request the civil state list is filled from civil_state. A click passes
 * the name boxes, calendar date and chosen civil state to the procedure, shows the returned NEWID,
 * then lists the five highest personID rows. Both steps use the session credentials set on the
 * launch page.
 */
using System;
using System.Data;

using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using EasyBuildSQL;

namespace webSample1
{
	public class frmExecSP : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox txtFirstName;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox txtLastName;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Calendar Calendar1;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.DropDownList cboCivilState;
        protected System.Web.UI.WebControls.Button btnExecSP;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.TextBox txtResult;
        protected System.Web.UI.WebControls.GridView GridView1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
            // The list is bound only on the first request, so the user's selection survives
            // postbacks through view state.
            if (!Page.IsPostBack)
            {
                ebQuery Query1 = new ebQuery(Global.Credentials);
                Query1.AddSQL("SELECT * FROM civil_state");
                DataSet DS1 = Query1.OpenDataSet();

                cboCivilState.DataSource = DS1.Tables[0];
                cboCivilState.DataTextField = "state_descrip";
                cboCivilState.DataValueField = "civilstateID";
                cboCivilState.DataBind();

                // Preselects the item whose civilstateID value is "1".
                cboCivilState.SelectedValue = "1";
            }
		}

        protected void btnExecSP_Click(object sender, EventArgs e)
        {

            ebStoredProc SP1 = new ebStoredProc("NewPerson", Global.Credentials);

            SP1.AddParameter("FIRSTNAME", DbType.String).Value = this.txtFirstName.Text;
            SP1.AddParameter("LASTNAME", DbType.String).Value = this.txtLastName.Text;
            SP1.AddParameter("BIRTHDATE", DbType.Date).Value = Calendar1.SelectedDate;
            SP1.AddParameter("CIVILSTATE", DbType.Int16).Value = cboCivilState.SelectedValue;
            // NEWID is declared as an output parameter with no value. After Execute, its result is
            // read back through Parameter("NEWID").
            SP1.AddParameter("NEWID", DbType.Int32, ParameterDirection.Output);

            // Execute returns false on failure and puts the message in ErrorSQL. The grid is
            // cleared so that an older result is not shown beside the error.
            if (SP1.Execute() == false)
            {

                this.txtResult.Text = SP1.ErrorSQL;

                this.GridView1.DataSource = null;
                this.GridView1.DataBind();

            }
            else
            {

                // ebField.AsInteger converts the raw output value before it is displayed.
                this.txtResult.Text = "New record inserted, PersonID = " + ebField.AsInteger(SP1.Parameter("NEWID").Value).ToString();

                ebQuery Query1 = new ebQuery(Global.Credentials);

                // Row limiting differs by dialect: MSSQL uses TOP 5, and the other branch uses
                // LIMIT 5. Both sort by personID in descending order.
                if (Global.Credentials.ObtainDBType()== DataBaseType.MSSQL)
                {
                    Query1.AddSQL("SELECT TOP 5 personID, lastname, firstname, birthdate, civilstateID FROM person order by personID desc");
                }
                else
                {
                    Query1.AddSQL("SELECT personID, lastname, firstname, birthdate, civilstateID FROM person order by personID desc LIMIT 5");
                }

                DataSet DS1 = Query1.OpenDataSet();

                // A null DataSet marks a failed query, and its error replaces the success text.
                if (DS1 != null)
                {
                    GridView1.DataSource = DS1.Tables[0];
                    GridView1.DataBind();
                }
                else
                {
                    this.txtResult.Text = Query1.ErrorSQL;

                    this.GridView1.DataSource = null;
                    this.GridView1.DataBind();

                }

            }


        }
	}
	
}
