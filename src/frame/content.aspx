<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.frame.content" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
</head>
<body>
	<form id="form1" runat="server">
		<asp:Image id="Image1" runat="server" ImageUrl="../Image/content.gif" AlternateText="" />
	</form>
</body>
</html>
