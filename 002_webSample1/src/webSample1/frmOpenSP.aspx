<%@ Page Language="C#" Inherits="webSample1.frmOpenSP" %>
<!DOCTYPE html>
<html>
<head><title>Open stored procedure</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="Label3" runat="server" Text="Persons by country (stored procedure PersonsByCountry)" /><br />
<asp:Label ID="Label1" runat="server" Text="Address type" /> <asp:DropDownList ID="cboAddressType" runat="server" /><br />
<asp:Label ID="Label2" runat="server" Text="Country" /> <asp:DropDownList ID="cboCountry" runat="server" /><br />
<asp:Button ID="btnOpenSP" runat="server" Text="Open" OnClick="btnOpenSP_Click" /><br />
<asp:Label ID="Label4" runat="server" Text="Result" /> <asp:TextBox ID="txtResult" runat="server" Columns="80" /><br />
<asp:GridView ID="GridView1" runat="server" />
</form>
</body>
</html>
