<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.aspx.department_tree" %>
<%@ Register TagPrefix="iewc" Namespace="Microsoft.Web.UI.WebControls" Assembly="galdevio" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>选择部门</title>
	<script type="text/javascript">
	// 选中的部门交给打开本窗口的页面
	var closeWindow = window.close;
	window.close = function () {
		var ret = window.returnValue, o = window.opener;
		if (ret && o) {
			o.document.getElementById('tb_updept').value = ret.Name;
			o.document.getElementById('hd_dept_id').value = ret.ID;
		}
		closeWindow.call(window);
	};
	</script>
</head>
<body style="font-size:12px">
	<form id="Form1" method="post" runat="server">
		<iewc:TreeView id="tvDepart" runat="server" />
		<asp:Button id="Button1" runat="server" Text="确定" OnClick="Button1_Click" />
		<asp:Button id="btn_cancel" runat="server" Text="取消" OnClick="btn_cancel_Click" />
	</form>
	<script type="text/javascript"><%=msg%></script>
</body>
</html>
