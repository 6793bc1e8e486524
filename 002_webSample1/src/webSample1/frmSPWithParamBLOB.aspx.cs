/*
 * Demonstrates storing and reading a photo as a BLOB for a chosen person. Page_Load fills the
 * person list once, building the display name by string concatenation in the SQL dialect of the
 * session's database. Button1_Click reads the photo column with a parameterized query and writes
 * it to photo.jpg in the page folder for the Image control. btnInsertImage_Click saves the upload
 * to a temporary file, passes it to the UpdatePhoto stored procedure, and on success calls
 * Button1_Click to show the stored photo.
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
	public class frmSPWithParamBLOB : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.DropDownList cboPerson;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Image Image1;
        protected System.Web.UI.WebControls.FileUpload FileUpload1;
        protected System.Web.UI.WebControls.Button btnInsertImage;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.TextBox txtResult;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack) 
			{
				ebQuery Query1 = new ebQuery(Global.Credentials);
                DataBaseType Connect1 = Global.Credentials.ObtainDBType();

                // MSSQL joins strings with +, while the other branch uses concat, so the SELECT
                // differs by database type. The ORDER BY added next is shared by both branches.
                if (Connect1 != DataBaseType.MSSQL)
                {
                    Query1.AddSQL("SELECT personID, concat(lastname , ' ' , firstname) AS Name FROM person ");
                }
                else
                {
                    Query1.AddSQL("SELECT personID, lastname + ' ' + firstname AS Name FROM Person");
                }
                
                
                Query1.AddSQL("order by lastname, firstname;");
				DataSet DS1 = Query1.OpenDataSet();

				cboPerson.DataSource = DS1.Tables[0];
				cboPerson.DataTextField = "name";
				cboPerson.DataValueField = "PersonID";
				cboPerson.DataBind();
				cboPerson.SelectedValue = "1";

			}
		
		}

        /// <summary>
        /// The handler is empty, so changing the selection has no effect until a button is clicked.
        /// </summary>
        protected void cboPerson_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        protected void Button1_Click(object sender, System.EventArgs e)
        {

            ebQuery Query1 = new ebQuery(Global.Credentials);
            // The person id is sent as the @ID parameter rather than written into the SQL text.
            Query1.AddSQL("select photo from person where personID = @ID");
            Query1.AddParameter("ID", DbType.Int32, int.Parse(cboPerson.SelectedValue));

            DbDataReader R1 = Query1.OpenDataReader();
            // A null reader means the query failed, and in that case nothing on the page changes.
            if (R1 != null)
            {
                if (R1.HasRows == true)
                {

                    if (R1.Read())
                    {

                        // SaveToFile writes the row's first column to photo.jpg in the page
                        // folder. The image URL points there only when SaveToFile reports success,
                        // and is cleared otherwise.
                        if (ebBLOBField.SaveToFile(R1[0], MapPath("."), "photo.jpg") == true)
                        {
                            Image1.ImageUrl = "photo.jpg";
                        }
                        else
                        {
                            Image1.ImageUrl = string.Empty;
                        }

                    }

                }
                // The reader is closed once reading ends, whether or not a row was found.
                R1.Close();

            }



        }

        protected void btnInsertImage_Click(object sender, EventArgs e)
        {

            // Without a chosen file, nothing is sent to the database.
            if(FileUpload1.FileName == string.Empty)
            {
                txtResult.Text = "No file selected";
            }
            else
	        {

                // The GUID gives a unique temporary name, and any leftover file with that name is
                // removed first. The file is deleted right after AddParameterBLOB, before Execute.
                string Path1= System.IO.Path.Combine(MapPath("."), "photoUpload" + Guid.NewGuid().ToString("N") + ".jpg");
                if (System.IO.File.Exists(Path1) == true)
                {
                    System.IO.File.Delete(Path1);
                }

                FileUpload1.SaveAs(Path1);

                //SQL insert---------------------------------------------------------
                //

                ebStoredProc SP1 = new ebStoredProc("UpdatePhoto", Global.Credentials);

                SP1.AddParameter("PERSONID", DbType.Int32).Value = int.Parse(cboPerson.SelectedValue);

                SP1.AddParameterBLOB("PHOTO", Path1);
                System.IO.File.Delete(Path1);

                if (SP1.Execute() == false)
                {

                    // On failure the image is cleared and the procedure's error is shown.
                    this.txtResult.Text = SP1.ErrorSQL;
                    this.Image1.ImageUrl = string.Empty;

                }
                else
                {

                    this.txtResult.Text = "Photo Updated";
                    // On success, reusing Button1_Click reloads the photo, so the image shows what
                    // the database now holds for the selected person.
                    Button1_Click(sender, e);

                }

	        }

        }
	}
}
