<%@ Page Language="C#" Inherits="webSample1.frmExecuteBatchSQL" %>
<!DOCTYPE html>
<html>
<head><title>Execute batch SQL</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="Label5" runat="server" Text="New person with an address in one batch (ebBATCH)" /><br />
<asp:Label ID="Label15" runat="server" Text="Person" /><br />
<asp:Label ID="Label1" runat="server" Text="First name" /> <asp:TextBox ID="txtFirstName" runat="server" /><br />
<asp:Label ID="Label2" runat="server" Text="Last name" /> <asp:TextBox ID="txtLastName" runat="server" /><br />
<asp:Label ID="Label6" runat="server" Text="Photo" /> <asp:FileUpload ID="FileUpload1" runat="server" /><br />
<asp:Label ID="Label4" runat="server" Text="Civil state" /> <asp:DropDownList ID="cboCivilState" runat="server" /><br />
<asp:Label ID="Label7" runat="server" Text="Comments" /> <asp:TextBox ID="txtComments" runat="server" TextMode="MultiLine" /><br />
<asp:Label ID="Label16" runat="server" Text="Address" /><br />
<asp:Label ID="Label10" runat="server" Text="Street" /> <asp:TextBox ID="txtStreet" runat="server" /><br />
<asp:Label ID="Label11" runat="server" Text="City" /> <asp:TextBox ID="txtCity" runat="server" /><br />
<asp:Label ID="Label12" runat="server" Text="Country" /> <asp:DropDownList ID="cboCountry" runat="server" /><br />
<asp:Label ID="Label13" runat="server" Text="Phone" /> <asp:TextBox ID="txtPhone" runat="server" /><br />
<asp:Label ID="Label14" runat="server" Text="Fax" /> <asp:TextBox ID="txtFax" runat="server" /><br />
<asp:Label ID="Label17" runat="server" Text="Address type" /> <asp:DropDownList ID="cboAddressType" runat="server" /><br />
<asp:Button ID="ExecBatch" runat="server" Text="Execute batch" OnClick="ExecBatch_Click" /><br />
<asp:Label ID="Label8" runat="server" Text="Result" /> <asp:TextBox ID="txtResult" runat="server" Columns="80" />
</form>
</body>
</html>
