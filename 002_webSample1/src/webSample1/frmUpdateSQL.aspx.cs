/*
 * Edits rows of physical_address. The first request fills the country list and a grid of addresses
 * joined to their country names. Selecting a grid row reads that address by ID into the text
 * boxes, sets the country list, and writes any stored map to map.jpg in the page folder. The
 * update button builds an UPDATE from the boxes, with empty phone or fax becoming NULL and map
 * replaced by the upload or NULL. It applies the UPDATE to the addressID in the selected row.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EasyBuildSQL;

namespace webSample1
{
    public partial class frmUpdateSQL : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (this.Page.IsPostBack == false)
            {
                //Get country
                ebQuery q1 = new ebQuery(Global.Credentials);
                q1.AddSQL("SELECT * FROM country");
                var ds = q1.OpenDataSet();
                cboCountry.DataSource = ds.Tables[0];
                cboCountry.DataTextField = "country_name";
                cboCountry.DataValueField = "countryID";
                cboCountry.DataBind();
                //Get Address Person
                ebQuery q = new ebQuery(Global.Credentials);
                q.AddSQL("SELECT addressID,street,city, phone, country_name");
                q.AddSQL("FROM physical_address pa");
                q.AddSQL("INNER JOIN country c ON (pa.countryID = c.countryID)");
                var ds1 = q.OpenDataSet();
                if(ds1 != null)
                {
                    this.GridView1.DataSource = ds1.Tables[0];
                    this.GridView1.DataBind();
                }
                else
                {
                    txtResult.Text = q.ErrorSQL;
                    this.GridView1.DataSource = null;
                    this.GridView1.DataBind();
                }
            }
        }

        protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            var row = GridView1.SelectedRow;
            // The second cell of the selected row must hold the addressID as plain digits, because
            // int.Parse throws on anything else.
            int id = int.Parse(row.Cells[1].Text);
            ebQuery q = new ebQuery(Global.Credentials);
            q.AddSQL("SELECT * FROM physical_address WHERE addressID = ?ID");
            q.AddParameter("ID", System.Data.DbType.Int32, id);
            var qds = q.OpenDataReader();
            // The checks run left to right, so HasRows and Read are never called on a null reader.
            // Read moves onto the matching row.
            if ((qds != null) && (qds.HasRows) && (qds.Read()))
            {
                
                txtStreet.Text = ebField.AsString(qds["street"]);
                txtCity.Text = ebField.AsString(qds["city"]);
                txtPhone.Text = ebField.AsString(qds["phone"]);
                txtFax.Text = ebField.AsString(qds["fax"]);
                // The integer is turned back into text to match the list's string values bound
                // from countryID, e.g. 3 becomes "3".
                this.cboCountry.SelectedValue = ebField.AsInteger(qds["countryID"]).ToString();
                // Only a non-null map is written. When the selected row has no map, the map.jpg
                // saved by an earlier selection stays in place.
                if (!Convert.IsDBNull(qds["map"]))
                {
                    ebBLOBField.SaveToFile(qds["map"], MapPath("."), "map.jpg");
                }
                qds.Close();    //close this record item
            }
            else
            {
                txtResult.Text = "No record, error = " + q.ErrorSQL;
                txtStreet.Text = string.Empty;
                txtCity.Text = string.Empty;
                txtPhone.Text = string.Empty;
                txtFax.Text = string.Empty;
                // The reader is closed on both paths, including when it opened but returned no
                // row.
                if (qds != null)
                    qds.Close();
            }
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            var u = new ebUPDATE("physical_address", Global.Credentials);
            u.AddField("street", System.Data.DbType.String, txtStreet.Text);
            u.AddValue("city", txtCity.Text);
            u.AddValue("countryID", int.Parse(this.cboCountry.SelectedValue));
            //Test for update null filed
            if (txtPhone.Text == string.Empty)
            {
                u.AddNULL("phone");
            }
            else
            {
                u.AddField("phone", System.Data.DbType.String, txtPhone.Text);
            }
            if (txtFax.Text == string.Empty)
            {
                u.AddNULL("fax");
            }
            else
            {
                u.AddField("fax", System.Data.DbType.String, txtFax.Text);
            }
            //Select and update map every time

            if (FileUpload1.FileName == string.Empty)
            {
                // Without an upload the map column is set to NULL, so each update clears the
                // stored map unless a new file is chosen.
                u.AddNULL("map");
            }
            else
            {
                // The "N" format gives 32 hex digits with no hyphens, so each upload gets its own
                // name in the page folder.
                string path = System.IO.Path.Combine(MapPath("."), "MapUpload" + Guid.NewGuid().ToString("N") + ".jpg");
                if(System.IO.File.Exists(path))
                    System.IO.File.Delete(path);
                //upload file
                FileUpload1.SaveAs(path);
                u.AddBLOB("map", path);
                // The temporary file is deleted right after AddBLOB, before Execute runs.
                System.IO.File.Delete(path);
            }
            
            var row = GridView1.SelectedRow;
            // This check comes after the fields and any upload are handled. A click with no
            // selected row still saves and deletes the upload file, but sends nothing to the
            // database.
            if (row == null)
            {
                txtResult.Text = "Select a record to update";
                return;
            }
            int id = int.Parse(row.Cells[1].Text);
            // id is an int, so the condition text holds only digits, e.g. "addressID = 42".
            u.Condition = string.Format("addressID = {0}", id);
            // A false return marks failure, and ErrorSQL then supplies the message shown.
            if (u.Execute() == true)
            {
                txtResult.Text = "Update record";
            }
            else
            {
                txtResult.Text = "problem to update. Error = " + u.ErrorSQL;
            }
        }
    }
}
