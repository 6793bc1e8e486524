<%@ Page Language="C#" Inherits="webSample1.frmReadRecordFromSP" %>
<!DOCTYPE html>
<html>
<head><title>Read record from stored procedure</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="Label5" runat="server" Text="First person of a civil state (stored procedure PersonsByCountry)" /><br />
<asp:Label ID="Label1" runat="server" Text="First name" /> <asp:TextBox ID="txtFirstName" runat="server" /><br />
<asp:Label ID="Label2" runat="server" Text="Last name" /> <asp:TextBox ID="txtLastName" runat="server" /><br />
<asp:Label ID="Label8" runat="server" Text="Address type" /> <asp:DropDownList ID="cboAddressType" runat="server" /><br />
<asp:Label ID="Label6" runat="server" Text="Country" /> <asp:DropDownList ID="cboCountry" runat="server" /><br />
<asp:Label ID="Label4" runat="server" Text="Civil state" /> <asp:DropDownList ID="cboCivilState" runat="server" /><br />
<asp:Button ID="btnRead" runat="server" Text="Read" OnClick="btnExecSP_Click" /><br />
<asp:Label ID="Label7" runat="server" Text="Result" /> <asp:TextBox ID="txtResult" runat="server" Columns="80" />
</form>
</body>
</html>
