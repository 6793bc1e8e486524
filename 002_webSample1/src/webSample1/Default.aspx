<%@ Page Language="C#" Inherits="webSample1.Default" %>
<!DOCTYPE html>
<html>
<head><title>EasyBuildSQL - webSample1</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="Label5" runat="server" Text="EasyBuildSQL samples" />
<table>
<tr><td><asp:Label ID="Label71" runat="server" Text="Server" /></td><td><asp:TextBox ID="txtServer" runat="server" /></td>
<td><asp:Button ID="btnOpenSP" runat="server" Text="Open stored procedure" Enabled="false" OnClick="btnOpenSP_Click" /></td></tr>
<tr><td><asp:Label ID="Label72" runat="server" Text="Database" /></td><td><asp:TextBox ID="txtDatabase" runat="server" /></td>
<td><asp:Button ID="btnExecSP" runat="server" Text="Execute stored procedure" Enabled="false" OnClick="btnExecSP_Click" /></td></tr>
<tr><td><asp:Label ID="Label73" runat="server" Text="User" /></td><td><asp:TextBox ID="txtUsername" runat="server" /></td>
<td><asp:Button ID="btnReadRecordSP" runat="server" Text="Read record from stored procedure" Enabled="false" OnClick="btnReadRecordSP_Click" /></td></tr>
<tr><td><asp:Label ID="Label78" runat="server" Text="Password" /></td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></td>
<td><asp:Button ID="btnSPBLOBParam" runat="server" Text="Stored procedure with BLOB parameter" Enabled="false" OnClick="btnSPBLOBParam_Click" /></td></tr>
<tr><td><asp:Label ID="Label75" runat="server" Text="Database type" /></td>
<td><asp:DropDownList ID="cboDBType" runat="server"><asp:ListItem>MSSQL</asp:ListItem><asp:ListItem>MySQL</asp:ListItem></asp:DropDownList></td>
<td><asp:Button ID="btnInsertSQL" runat="server" Text="Insert SQL" Enabled="false" OnClick="btnInsertSQL_Click" /></td></tr>
<tr><td></td><td><asp:Button ID="btnConnect" runat="server" Text="Connect" OnClick="btnConnectClick" /></td>
<td><asp:Button ID="btnUpdateSQL" runat="server" Text="Update SQL" Enabled="false" OnClick="btnUpdateSQL_Click" /></td></tr>
<tr><td></td><td></td><td><asp:Button ID="btnOpenQuery" runat="server" Text="Open query" Enabled="false" OnClick="btnOpenQuery_Click" /></td></tr>
<tr><td></td><td></td><td><asp:Button ID="btnExecuteBatch" runat="server" Text="Execute batch SQL" Enabled="false" OnClick="btnExecuteBatch_Click" /></td></tr>
<tr><td><asp:Label ID="Label76" runat="server" Text="Status" /></td><td colspan="2"><asp:TextBox ID="txtStatus" runat="server" Columns="80" /></td></tr>
</table>
</form>
</body>
</html>
