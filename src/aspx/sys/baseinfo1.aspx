<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.aspx.sys.baseinfo1" %>
<%@ Register TagPrefix="iewc" Namespace="Microsoft.Web.UI.WebControls" Assembly="galdevio" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
</head>
<body style="font-size:12px">
	<form id="Form1" method="post" runat="server">
		<asp:Label id="lbl_base_type" runat="server">信息类型：</asp:Label>
		<asp:TextBox id="tb_info_type" runat="server" Width="120px" /><br />
		<asp:Button id="btn_add" runat="server" Text="新增" OnClick="btnAdd_Click" />
		<asp:Button id="btn_save" runat="server" Text="修改" OnClick="btnModify_Click" />
		<asp:Button id="btnDelete" runat="server" Text="删除" OnClick="btnDelete_Click" />
		<iewc:TreeView id="tvBase" runat="server" Target="fieldinfo" />
	</form>
	<script type="text/javascript"><%=msg%></script>
</body>
</html>
