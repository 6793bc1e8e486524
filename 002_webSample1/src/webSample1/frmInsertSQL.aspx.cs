/*
 * Demonstrates a single ebINSERT into person that mixes typed fields, untyped values, a date from
 * AddGETDATE, NULLs, an optional BLOB photo and a long text field, then reads the new identity. On
 * the first request the civil state list is filled. The click handler builds and runs the insert,
 * shows the new personID, and refreshes a grid with the five highest personIDs. Failures of the
 * insert or of the follow-up query are reported through ErrorSQL.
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
	public class frmInsertSQL : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox txtFirstName;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox txtLastName;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.FileUpload FileUpload1;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.DropDownList cboCivilState;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.TextBox txtComments;
        protected System.Web.UI.WebControls.Button btnInsert;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.TextBox txtResult;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.GridView GridView1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
            // The list is bound only on the first request, so the chosen civil state survives
            // postbacks.
            if (!Page.IsPostBack)
            {
                ebQuery Query1 = new ebQuery(Global.Credentials);
                Query1.AddSQL("SELECT * FROM civil_state");
                DataSet DS1 = Query1.OpenDataSet();

                cboCivilState.DataSource = DS1.Tables[0];
                cboCivilState.DataTextField = "state_descrip";
                cboCivilState.DataValueField = "civilstateID";
                cboCivilState.DataBind();

                cboCivilState.SelectedValue = "1";
            }
		}

        /// <summary>
        /// Builds the person INSERT column by column, then runs it.
        /// </summary>
        protected void btnExecSP_Click(object sender, EventArgs e)
        {
            //Insert person---------------------------------------------------------
            //
            ebINSERT P1 = new ebINSERT("person", Global.Credentials);

            P1.AddField("firstname", DbType.String, txtFirstName.Text);
            P1.AddValue("lastname", txtLastName.Text);
            // birthdate is filled by AddGETDATE, so no value from the form is sent for it.
            P1.AddGETDATE("birthdate");
            P1.AddValue("civilstateID", int.Parse(cboCivilState.SelectedValue));

            // email is inserted as NULL here, because the form has no email input.
            P1.AddNULL("email");

            // With no file chosen, photo is stored as NULL. Otherwise the upload goes to a
            // temporary file that is passed to AddBLOB and then deleted.
            if (FileUpload1.FileName == string.Empty)
            {
                P1.AddNULL("photo");
            }
            else
	        {

                // The GUID makes the file name unique per request. The Exists check removes any
                // leftover file with that name before SaveAs.
                string Path1= System.IO.Path.Combine(MapPath("."), "photoUpload" + Guid.NewGuid().ToString("N") + ".jpg");
                if (System.IO.File.Exists(Path1) == true)
                {
                    System.IO.File.Delete(Path1);
                }

                FileUpload1.SaveAs(Path1);

                P1.AddBLOB("photo", Path1);
                System.IO.File.Delete(Path1);

	        }

            P1.AddField("details", DbType.String, txtComments.Text,255000);

            // ReturnIDENTITY is set before Execute, so that P1.Identity holds the new personID
            // afterwards.
            P1.ReturnIDENTITY = true;

            if (P1.Execute() == true)
            {
                txtResult.Text = "New person inserted, the new personID = " + P1.Identity.ToString();

                ebQuery Query1 = new ebQuery(Global.Credentials);
                // MSSQL limits rows with TOP 5, and the other branch uses LIMIT 5. Both return the
                // five highest personIDs, newest first.
                if (Global.Credentials.ObtainDBType() == DataBaseType.MSSQL)
                {
                    Query1.AddSQL("SELECT TOP 5 personID, lastname, firstname, birthdate, civilstateID FROM person order by personID desc");
                }
                else
                {
                    Query1.AddSQL("SELECT personID, lastname, firstname, birthdate, civilstateID FROM person order by personID desc LIMIT 5");
                }

                DataSet DS1 = Query1.OpenDataSet();

                // A null DataSet means the refresh query failed. Its error then replaces the
                // success message, and the grid is emptied.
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
            else
            {
                // If the insert fails, the grid is left as it was and only the error is shown.
                txtResult.Text = "Error to nsert new person. Error = " + P1.ErrorSQL;
            }



        }

        /// <summary>
        /// Writes a fixed text into Label1 when a grid row is selected.
        /// </summary>
        protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            Label1.Text = "selectedIndexChanged";

        }

	}
	
}
