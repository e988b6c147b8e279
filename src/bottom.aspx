<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.bottom" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
</head>
<body style="margin:4px;font-size:12px;text-align:center;background:#3a6ea5;color:#fff">
	<form id="Form1" runat="server">
		<asp:Label id="Label1" runat="server">Copyright ©</asp:Label> <asp:Label id="lbl" runat="server"></asp:Label>
	</form>
</body>
</html>
