<%@ Page Language="C#" Inherits="webSample1.frmSPWithParamBLOB" %>
<!DOCTYPE html>
<html>
<head><title>Stored procedure with BLOB parameter</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="Label3" runat="server" Text="Photo of a person (stored procedure UpdatePhoto)" /><br />
<asp:Label ID="Label1" runat="server" Text="Person" />
<asp:DropDownList ID="cboPerson" runat="server" OnSelectedIndexChanged="cboPerson_SelectedIndexChanged" />
<asp:Button ID="Button1" runat="server" Text="Show photo" OnClick="Button1_Click" /><br />
<asp:Label ID="Label2" runat="server" Text="Photo" /> <asp:Image ID="Image1" runat="server" /><br />
<asp:FileUpload ID="FileUpload1" runat="server" />
<asp:Button ID="btnInsertImage" runat="server" Text="Update photo" OnClick="btnInsertImage_Click" /><br />
<asp:Label ID="Label4" runat="server" Text="Result" /> <asp:TextBox ID="txtResult" runat="server" Columns="80" />
</form>
</body>
</html>
