<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.aspx.imp_person_grid" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>导入人员</title>
</head>
<body style="font-size:12px">
	<form id="form1" method="post" runat="server" enctype="multipart/form-data">
		<asp:Label id="Label1" runat="server">Excel 文件（Sheet1，第一行为列名，第四行起：工号、姓名、部门名称、电话、手机、密码）：</asp:Label><br />
		<input type="file" id="fileup" runat="server" />
		<asp:Button id="btn_imp" runat="server" Text="导入" OnClick="btn_imp_Click" />
		<asp:Button id="Button1" runat="server" Text="关闭" OnClientClick="window.close();return false;" />
		<asp:HyperLink id="HyperLink1" runat="server" Visible="false" />
	</form>
</body>
</html>
