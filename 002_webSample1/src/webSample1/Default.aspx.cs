/*
 * Serves as the launch page of the sample. It collects server, database, user, password and
 * database type, tests a connection built from them, and unlocks the demo pages. btnConnectClick
 * stores the credentials in the session through Global.Credentials, so the other pages read the
 * same values on later requests. Each demo button only registers a startup script that opens its
 * page in a new browser window, and that page does its own database work. This handler enables the
 * demo buttons when an open succeeds and disables them when it fails.
 */
using System;

using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using EasyBuildSQL;

namespace webSample1
{
	/// <summary>
	/// Summary description for Default
	/// </summary>
	public class Default: System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label71;
        protected System.Web.UI.WebControls.TextBox txtServer;
        protected System.Web.UI.WebControls.Button btnOpenSP;
        protected System.Web.UI.WebControls.Label Label72;
        protected System.Web.UI.WebControls.TextBox txtDatabase;
        protected System.Web.UI.WebControls.Button btnExecSP;
        protected System.Web.UI.WebControls.Label Label73;
        protected System.Web.UI.WebControls.TextBox txtUsername;
        protected System.Web.UI.WebControls.Button btnReadRecordSP;
        protected System.Web.UI.WebControls.Label Label78;
        protected System.Web.UI.WebControls.TextBox txtPassword;
        protected System.Web.UI.WebControls.Button btnSPBLOBParam;
        protected System.Web.UI.WebControls.Label Label75;
        protected System.Web.UI.WebControls.DropDownList cboDBType;
        protected System.Web.UI.WebControls.Button btnInsertSQL;
        protected System.Web.UI.WebControls.Button btnConnect;
        protected System.Web.UI.WebControls.Button btnUpdateSQL;
        protected System.Web.UI.WebControls.Button btnOpenQuery;
        protected System.Web.UI.WebControls.Button btnExecuteBatch;
        protected System.Web.UI.WebControls.Label Label76;
        protected System.Web.UI.WebControls.TextBox txtStatus;

        public void btnConnectClick(object sender, System.EventArgs args)
        {
        // The credentials are saved to the session before the connection is tested, so a failed
        // attempt still replaces any earlier credentials that the demo pages would use.
        Global.Credentials = new ConnectionCredentials(this.txtUsername.Text, this.txtPassword.Text, this.txtDatabase.Text,
            this.txtServer.Text, this.cboDBType.Text);

        // The connection only tests that the credentials work. Open returns false on failure, and
        // the reason is then read from ConnectionError.
        ebConnection Conn1 = new ebConnection(Global.Credentials);
            if (Conn1.Open())
            {

                // On success, each demo button is switched on, since their pages query through
                // Global.Credentials.
                this.txtStatus.Text = "Connected";
                this.btnOpenSP.Enabled = true;
                this.btnExecSP.Enabled = true;
                this.btnReadRecordSP.Enabled = true;
                this.btnSPBLOBParam.Enabled = true;
                this.btnInsertSQL.Enabled = true;
                this.btnUpdateSQL.Enabled = true;
                this.btnOpenQuery.Enabled = true;
                this.btnExecuteBatch.Enabled = true;

            }
            else
            {

                this.txtStatus.Text = "No Connected: error = " + Conn1.ConnectionError;

                // On failure the buttons are switched off again, so a success from an earlier
                // postback does not leave the demo pages reachable with the new credentials.
                this.btnOpenSP.Enabled = false;
                this.btnExecSP.Enabled = false;
                this.btnReadRecordSP.Enabled = false;
                this.btnSPBLOBParam.Enabled = false;
                this.btnInsertSQL.Enabled = false;
                this.btnUpdateSQL.Enabled = false;
                this.btnOpenQuery.Enabled = false;
                this.btnExecuteBatch.Enabled = false;
            }

        }

        /// <summary>
        /// Each click handler below maps one button to one demo page through OpenInNewWindow.
        /// </summary>
        protected void btnOpenSP_Click(object sender, EventArgs e)
        {
            OpenInNewWindow("frmOpenSP.aspx");
        }

        /// <summary>
        /// Emits a script that calls window.open with the given page name when the response loads
        /// in the browser. The key "WindowOpen" allows one such script per response, so a second
        /// call in the same request is ignored because the script is already registered.
        /// </summary>
        private void OpenInNewWindow(String frmName)
        {
            //Javascript function to open new window
            string sc = "<script>window.open('" + frmName + "')</script>";

            //check if script load at startup or not
            if (!ClientScript.IsStartupScriptRegistered("WindowOpen"))
            {
                ClientScript.RegisterStartupScript(this.GetType(), "WindowOpen", sc);
            }
        }

        protected void btnExecSP_Click(object sender, EventArgs e)
        {
            OpenInNewWindow("frmExecSP.aspx");
        }

        protected void btnReadRecordSP_Click(object sender, EventArgs e)
        {
            OpenInNewWindow("frmReadRecordFromSP.aspx");
        }

        protected void btnSPBLOBParam_Click(object sender, EventArgs e)
        {
            OpenInNewWindow("frmSPWithParamBLOB.aspx");
        }

        protected void btnInsertSQL_Click(object sender, EventArgs e)
        {
            OpenInNewWindow("frmInsertSQL.aspx");
        }

        protected void btnUpdateSQL_Click(object sender, EventArgs e)
        {
            OpenInNewWindow("frmUpdateSQL.aspx");
        }

        protected void btnOpenQuery_Click(object sender, EventArgs e)
        {
            OpenInNewWindow("frmOpenQuery.aspx");
        }

        protected void btnExecuteBatch_Click(object sender, EventArgs e)
        {
            OpenInNewWindow("frmExecuteBatchSQL.aspx");
        }

    }
}
