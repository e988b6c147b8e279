<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio._default" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>工资条查询系统</title>
</head>
<body style="text-align:center;font-size:12px">
	<form id="Form1" method="post" runat="server">
		<table style="margin:80px auto;border:1px solid #7a9cd3;padding:20px" cellspacing="8">
			<tr><td colspan="2"><asp:Image id="Image2" runat="server" ImageUrl="Image/login.gif" AlternateText="" />
				<asp:Label id="Label3" runat="server" Font-Bold="True" Font-Size="16px">工资条查询系统</asp:Label></td></tr>
			<tr><td><asp:Label id="Label1" runat="server">用户名：</asp:Label></td>
				<td><input id="tb_user" type="text" runat="server" /></td></tr>
			<tr><td><asp:Label id="Label2" runat="server">密　码：</asp:Label></td>
				<td><input id="tb_password" type="password" runat="server" /></td></tr>
			<tr><td colspan="2"><asp:Label id="lbmsg" runat="server" ForeColor="Red"></asp:Label></td></tr>
			<tr><td colspan="2"><asp:Button id="btn_ok" runat="server" Text="登录" OnClick="Submit1_ServerClick" />
				<asp:Button id="btn_cancel" runat="server" Text="取消" OnClick="btn_cancel_Click" /></td></tr>
			<tr><td colspan="2"><asp:Label id="lb_copy" runat="server"></asp:Label>
				<asp:HyperLink id="HyperLink1" runat="server" NavigateUrl="default.aspx"></asp:HyperLink></td></tr>
		</table>
	</form>
	<script type="text/javascript"><%=msg%></script>
</body>
</html>
