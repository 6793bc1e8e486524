<%@ Page Language="C#" Inherits="webSample1.frmInsertSQL" %>
<!DOCTYPE html>
<html>
<head><title>Insert SQL</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="Label5" runat="server" Text="New person (ebINSERT)" /><br />
<asp:Label ID="Label1" runat="server" Text="First name" /> <asp:TextBox ID="txtFirstName" runat="server" /><br />
<asp:Label ID="Label2" runat="server" Text="Last name" /> <asp:TextBox ID="txtLastName" runat="server" /><br />
<asp:Label ID="Label6" runat="server" Text="Photo" /> <asp:FileUpload ID="FileUpload1" runat="server" /><br />
<asp:Label ID="Label4" runat="server" Text="Civil state" /> <asp:DropDownList ID="cboCivilState" runat="server" /><br />
<asp:Label ID="Label7" runat="server" Text="Comments" /> <asp:TextBox ID="txtComments" runat="server" TextMode="MultiLine" /><br />
<asp:Button ID="btnInsert" runat="server" Text="Insert" OnClick="btnExecSP_Click" /><br />
<asp:Label ID="Label8" runat="server" Text="Result" /> <asp:TextBox ID="txtResult" runat="server" Columns="80" /><br />
<asp:Label ID="Label9" runat="server" Text="Last persons" />
<asp:GridView ID="GridView1" runat="server" AutoGenerateSelectButton="true" OnSelectedIndexChanged="GridView1_SelectedIndexChanged" />
</form>
</body>
</html>
