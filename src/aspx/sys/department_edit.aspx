<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.aspx.sys.department_edit" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
</head>
<body style="font-size:12px">
	<form id="Form1" method="post" runat="server">
		<asp:Label id="Label1" runat="server" Font-Bold="true">部门信息</asp:Label>
		<table>
			<tr><td><asp:Label id="Label3" runat="server">部门名称：</asp:Label></td>
				<td><asp:TextBox id="tbDeptName" runat="server" />
					<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="tbDeptName" ErrorMessage="请输入部门名称!" /></td></tr>
			<tr><td><asp:Label id="Label2" runat="server">上级部门：</asp:Label></td>
				<td><asp:TextBox id="tb_updept" runat="server" />
					<asp:Button id="btn_dept" runat="server" Text="选择" CausesValidation="false" OnClientClick="window.open('../department_tree.aspx', '_blank', 'width=300,height=400');return false;" />
					<input type="hidden" id="hd_dept_id" runat="server" /></td></tr>
		</table>
		<asp:Button id="btnsave" runat="server" Text="保存" OnClick="btnsave_Click" />
	</form>
	<script type="text/javascript"><%=msg%></script>
</body>
</html>
