<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.aspx.sys.rolelist" %>
<%@ Register TagPrefix="iewc" Namespace="Microsoft.Web.UI.WebControls" Assembly="galdevio" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
</head>
<body style="font-size:12px">
	<form id="Form1" method="post" runat="server">
		<iewc:TreeView id="tvMenu" runat="server" />
	</form>
</body>
</html>
