<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.Navigation" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
</head>
<body style="margin:4px;font-size:12px;background:#f0f4fa">
	<form id="Form1" runat="server">
		<asp:Label id="Label1" runat="server">当前位置：</asp:Label><asp:Label id="Label2" runat="server"></asp:Label>
	</form>
</body>
</html>
