<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.aspx.changepassword" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>修改密码</title>
</head>
<body style="font-size:12px">
	<form id="Form1" method="post" runat="server">
		<asp:Image id="Image1" runat="server" ImageUrl="../../Image/icon.gif" AlternateText="" />
		<asp:Label id="Label4" runat="server" Font-Bold="true">修改密码</asp:Label>
		<table>
			<tr><td><asp:Label id="Label1" runat="server">旧密码：</asp:Label></td><td><asp:TextBox id="TextBox1" runat="server" TextMode="Password" /></td></tr>
			<tr><td><asp:Label id="Label2" runat="server">新密码：</asp:Label></td><td><asp:TextBox id="TextBox2" runat="server" TextMode="Password" /></td></tr>
			<tr><td><asp:Label id="Label3" runat="server">重复新密码：</asp:Label></td><td><asp:TextBox id="TextBox3" runat="server" TextMode="Password" /></td></tr>
		</table>
		<asp:Button id="Button1" runat="server" Text="确定" OnClick="Button1_Click" />
		<asp:Button id="Button2" runat="server" Text="重置" OnClick="Button2_Click" />
	</form>
	<script type="text/javascript"><%=msg%></script>
</body>
</html>
