<%@ Page Language="C#" Inherits="webSample1.frmExecSP" %>
<!DOCTYPE html>
<html>
<head><title>Execute stored procedure</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="Label5" runat="server" Text="New person (stored procedure NewPerson)" /><br />
<asp:Label ID="Label1" runat="server" Text="First name" /> <asp:TextBox ID="txtFirstName" runat="server" /><br />
<asp:Label ID="Label2" runat="server" Text="Last name" /> <asp:TextBox ID="txtLastName" runat="server" /><br />
<asp:Label ID="Label3" runat="server" Text="Birth date" /> <asp:Calendar ID="Calendar1" runat="server" /><br />
<asp:Label ID="Label4" runat="server" Text="Civil state" /> <asp:DropDownList ID="cboCivilState" runat="server" /><br />
<asp:Button ID="btnExecSP" runat="server" Text="Execute" OnClick="btnExecSP_Click" /><br />
<asp:Label ID="Label6" runat="server" Text="Result" /> <asp:TextBox ID="txtResult" runat="server" Columns="80" /><br />
<asp:GridView ID="GridView1" runat="server" />
</form>
</body>
</html>
