<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.ExpExcel" %>
<html>
<head>
	<meta charset="utf-8" />
</head>
<body>
	<form id="Form1" method="post" runat="server">
		<asp:Label id="lblTit" runat="server" Font-Bold="true" />
		<asp:DataGrid id="dg" runat="server" Visible="false" />
	</form>
</body>
</html>
