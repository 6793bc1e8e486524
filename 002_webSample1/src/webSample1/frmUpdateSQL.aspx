<%@ Page Language="C#" Inherits="webSample1.frmUpdateSQL" %>
<!DOCTYPE html>
<html>
<head><title>Update SQL</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="Label5" runat="server" Text="Update an address (ebUPDATE)" /><br />
<asp:Label ID="Label10" runat="server" Text="Addresses" />
<asp:GridView ID="GridView1" runat="server" AutoGenerateSelectButton="true" OnSelectedIndexChanged="GridView1_SelectedIndexChanged" />
<asp:Label ID="Label1" runat="server" Text="Street" /> <asp:TextBox ID="txtStreet" runat="server" /><br />
<asp:Label ID="Label2" runat="server" Text="City" /> <asp:TextBox ID="txtCity" runat="server" /><br />
<asp:Label ID="Label6" runat="server" Text="Map" /> <asp:FileUpload ID="FileUpload1" runat="server" /><br />
<asp:Label ID="Label4" runat="server" Text="Country" /> <asp:DropDownList ID="cboCountry" runat="server" /><br />
<asp:Label ID="Label11" runat="server" Text="Phone" /> <asp:TextBox ID="txtPhone" runat="server" /><br />
<asp:Label ID="Label12" runat="server" Text="Fax" /> <asp:TextBox ID="txtFax" runat="server" /><br />
<asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" /><br />
<asp:Label ID="Label8" runat="server" Text="Result" /> <asp:TextBox ID="txtResult" runat="server" Columns="80" />
</form>
</body>
</html>
