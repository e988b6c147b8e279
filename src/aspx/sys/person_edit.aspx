<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.aspx.sys.person_edit" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
</head>
<body style="font-size:12px">
	<form id="Form1" method="post" runat="server">
		<asp:Label id="Label6" runat="server" Font-Bold="true">人员信息</asp:Label>
		<table>
			<tr><td><asp:Label id="Label1" runat="server">员工编号：</asp:Label></td><td><asp:TextBox id="txtUserid" runat="server" /></td></tr>
			<tr><td><asp:Label id="Label2" runat="server">姓名：</asp:Label></td><td><asp:TextBox id="txtUserName" runat="server" /></td></tr>
			<tr><td><asp:Label id="Label5" runat="server">部门：</asp:Label></td><td><asp:DropDownList id="ddl_dept" runat="server" /></td></tr>
			<tr><td><asp:Label id="Label3" runat="server">电话：</asp:Label></td><td><asp:TextBox id="txttel" runat="server" /></td></tr>
			<tr><td><asp:Label id="Label4" runat="server">手机：</asp:Label></td><td><asp:TextBox id="txtmobile" runat="server" /></td></tr>
			<tr><td><asp:Label id="lblpwd" runat="server">密码：</asp:Label></td>
				<td><asp:TextBox id="txtPwd" runat="server" TextMode="Password" /><asp:Button id="btn_pwd" runat="server" Text="显示密码" OnClick="btn_pwd_Click" /></td></tr>
		</table>
		<asp:Label id="Label7" runat="server" />
		<asp:Button id="bnt_Save" runat="server" Text="保存" OnClick="bnt_Save_Click" />
		<asp:Button id="bnt_Col" runat="server" Text="关闭" OnClientClick="window.close();return false;" />
	</form>
	<script type="text/javascript"><%=msg%></script>
</body>
</html>
