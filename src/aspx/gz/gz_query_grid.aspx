<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.aspx.gz.gz_query_grid" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>工资条查询</title>
</head>
<body style="font-size:12px">
	<form id="form1" method="post" runat="server">
		<asp:Label id="lb" runat="server" Font-Bold="true" />
		<asp:LinkButton id="btnRePwd" runat="server" Text="修改密码" OnClientClick="window.location='changepassword.aspx';return false;" />
		<asp:LinkButton id="btnReLogin" runat="server" Text="重新登录" OnClick="btnReLogin_Click" /><br />
		<asp:Label id="Label1" runat="server">工资表：</asp:Label>
		<asp:DropDownList id="ddl_gz" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_gz_SelectedIndexChanged" />
		<asp:Button id="bntQuery" runat="server" Text="查询" OnClick="ddl_gz_SelectedIndexChanged" />
		<asp:Button id="btn_pre" runat="server" Text="上一个" OnClick="btn_pre_Click" />
		<asp:Button id="btn_next" runat="server" Text="下一个" OnClick="btn_next_Click" />
		<table border="1" cellspacing="0" style="border-collapse:collapse;width:100%">
			<tr><%=shead%></tr>
			<%=srows%>
		</table>
		<asp:Label id="lb_bz" runat="server" />
	</form>
</body>
</html>
