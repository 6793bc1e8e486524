namespace webSample1
{
    public partial class frmOpenQuery
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label Label3;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.DropDownList cboAddressType;

        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::System.Web.UI.WebControls.DropDownList cboCountry;

        protected global::System.Web.UI.WebControls.Button btnOpenSP;

        protected global::System.Web.UI.WebControls.Label Label4;

        protected global::System.Web.UI.WebControls.TextBox txtResult;

        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
