<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.aspx.gz.gz_grid" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
</head>
<body style="font-size:12px">
	<form id="form1" method="post" runat="server">
		<asp:Label id="Label1" runat="server">工资表：</asp:Label>
		<asp:DropDownList id="ddl_gz" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_gz_SelectedIndexChanged" />
		<asp:Label id="lb_rec_num" runat="server" />
		<table border="1" cellspacing="0" style="border-collapse:collapse;width:100%">
			<tr><%=shead%></tr>
			<%=srows%>
		</table>
	</form>
</body>
</html>
