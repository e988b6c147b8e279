<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.aspx.sys.department" %>
<%@ Register TagPrefix="iewc" Namespace="Microsoft.Web.UI.WebControls" Assembly="galdevio" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
</head>
<body style="font-size:12px">
	<form id="Form1" method="post" runat="server">
		<asp:Button id="btnAdd" runat="server" Text="新增" OnClick="btnAdd_Click" />
		<asp:Button id="btnModify" runat="server" Text="修改" OnClick="btnModify_Click" />
		<asp:Button id="btnDelete" runat="server" Text="删除" OnClick="btnDelete_Click" />
		<div id="Div1" runat="server">
			<iewc:TreeView id="tvDept" runat="server" Target="person" />
		</div>
	</form>
	<script type="text/javascript"><%=msg%></script>
	<script type="text/javascript">if ('<%=url%>' != '') openModal('<%=url%>', 420, 260);</script>
</body>
</html>
