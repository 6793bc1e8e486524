/*
 * Builds one ebBATCH that inserts a person, a physical address and the address_person row that
 * links them, then runs everything with a single Execute. Page_Load fills the country, civil state
 * and address type lists on the first request. The click handler adds the three inserts in order.
 * The link row takes personID and addressID through AddIdentity, so the inserts and the identity
 * capture must stay in this order. Success, or the batch's ErrorSQL, is shown in txtResult.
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
	public class frmExecuteBatchSQL : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label15;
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
        protected System.Web.UI.WebControls.Label Label16;
        protected System.Web.UI.WebControls.Label Label10;
        protected System.Web.UI.WebControls.TextBox txtStreet;
        protected System.Web.UI.WebControls.Label Label11;
        protected System.Web.UI.WebControls.TextBox txtCity;
        protected System.Web.UI.WebControls.Label Label12;
        protected System.Web.UI.WebControls.DropDownList cboCountry;
        protected System.Web.UI.WebControls.Label Label13;
        protected System.Web.UI.WebControls.TextBox txtPhone;
        protected System.Web.UI.WebControls.Label Label14;
        protected System.Web.UI.WebControls.TextBox txtFax;
        protected System.Web.UI.WebControls.Label Label17;
        protected System.Web.UI.WebControls.DropDownList cboAddressType;
        protected System.Web.UI.WebControls.Button ExecBatch;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.TextBox txtResult;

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

                ebQuery Query2 = new ebQuery(Global.Credentials);
                Query2.AddSQL("SELECT * FROM civil_state");
                DataSet DS2 = Query2.OpenDataSet();

                cboCivilState.DataSource = DS2.Tables[0];
                cboCivilState.DataTextField = "state_descrip";
                cboCivilState.DataValueField = "civilstateID";
                cboCivilState.DataBind();

                cboCivilState.SelectedValue = "1";


                ebQuery Query3 = new ebQuery(Global.Credentials);
                Query3.AddSQL("SELECT * FROM address_type");
                DataSet DS3 = Query3.OpenDataSet();

                cboAddressType.DataSource = DS3.Tables[0];
                cboAddressType.DataTextField = "type_descrip";
                cboAddressType.DataValueField = "addresstypeID";
                cboAddressType.DataBind();
                cboAddressType.SelectedValue = "1";

            }

    
        }

        protected void ExecBatch_Click(object sender, EventArgs e)
        {

            ebBATCH BATCH1 = new ebBATCH(Global.Credentials);

            //Insert person---------------------------------------------------------
            //

            DataINSERT P1 = BATCH1.Insert("person");

            // Fields added to P1 make up the person INSERT, and P1.Finish closes it within the
            // batch.
            P1.AddField("firstname", DbType.String, txtFirstName.Text);
            P1.AddField("lastname", DbType.String, txtLastName.Text);

            // With no file chosen, photo is stored as NULL. Otherwise the upload is written to a
            // temporary file in the page folder, passed to AddBLOB, and deleted.
            if (FileUpload1.FileName == string.Empty)
            {
                P1.AddNULL("photo");
            }
            else
            {
                // A new GUID in the file name keeps concurrent uploads from sharing a file. The
                // Exists check removes any leftover file with the same name before SaveAs.
                string Path1 = System.IO.Path.Combine(MapPath("."), "photoUpload" + Guid.NewGuid().ToString("N") + ".jpg");
                if (System.IO.File.Exists(Path1) == true)
                {
                    System.IO.File.Delete(Path1);
                }

                FileUpload1.SaveAs(Path1);

                P1.AddBLOB("photo", Path1);
                // The temporary file is removed here, before the batch executes.
                System.IO.File.Delete(Path1);

            }

            // int.Parse throws if the value is not an integer. The values come from the
            // civilstateID column bound in Page_Load.
            P1.AddField("civilstateID", DbType.Int16, int.Parse(cboCivilState.SelectedValue));

            P1.Finish();

            // ReturnIDENTITY is turned on before GetIdentity, so the batch captures the new
            // personID for the link row below.
            BATCH1.ReturnIDENTITY = true;
            //Identity to get personID

            BATCH1.GetIdentity();

            //Insert physical address---------------------------------------------------------
            //

            DataINSERT ADDRS1 = BATCH1.Insert("physical_address");

            ADDRS1.AddField("street", DbType.String, txtStreet.Text);
            ADDRS1.AddField("city", DbType.String, txtCity.Text);
            // countryID is added with AddValue, which takes no DbType, unlike the AddField calls
            // around it.
            ADDRS1.AddValue("countryID", int.Parse(cboCountry.SelectedValue));

            // Empty phone or fax text is stored as NULL rather than as an empty string.
            if (txtPhone.Text == string.Empty)
            {
                ADDRS1.AddNULL("phone");
            }
            else
            {
                ADDRS1.AddField("phone", DbType.String, txtPhone.Text);
            }

            if (txtFax.Text == string.Empty)
            {
                ADDRS1.AddNULL("fax");
            }
            else
            {
                ADDRS1.AddField("fax", DbType.String, txtFax.Text);
            }


            ADDRS1.Finish();


            //Insert addess person---------------------------------------------------------
            //

            DataINSERT ADDRSP1 = BATCH1.Insert("address_person");

            // UseIdentityEnabled is toggled around the two AddIdentity calls, so personID and
            // addressID are bound in different ways. The order of the flag changes and the calls
            // must stay as written.
            ADDRSP1.UseIdentityEnabled = true;
            ADDRSP1.AddIdentity("personID"); //this statement uses the first identity captured

            ADDRSP1.UseIdentityEnabled = false;
            ADDRSP1.AddIdentity("addressID");

            ADDRSP1.AddField("addresstypeID", DbType.Int16, int.Parse(cboAddressType.SelectedValue));

            P1.ReturnIDENTITY = false;

            ADDRSP1.Finish();

            // ReturnIDENTITY is turned off once all three inserts are added, before Execute runs
            // them.
            BATCH1.ReturnIDENTITY = false;

            //run SQL---------------------------------------------------------
            //

            if (BATCH1.Execute() == true)
            {
                // A false result from Execute shows ErrorSQL instead.
                txtResult.Text = "batch run fine!!!";
            }
            else
            {
                txtResult.Text = "Error SQL = " + BATCH1.ErrorSQL;
            }

        }

	}
}
