<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.aspx.sys._base" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
</head>
<body style="font-size:12px">
	<form id="form1" method="post" runat="server">
		<asp:Label id="lbl_base_type" runat="server">信息类型：</asp:Label>
		<asp:TextBox id="tb_info_type" runat="server" />
		<asp:Button id="btn_add" runat="server" Text="新增" OnClick="btn_add_Click" />
		<asp:Button id="btn_save" runat="server" Text="修改" OnClick="btn_save_Click" />
		<asp:Button id="btnDelete" runat="server" Text="删除" OnClick="btnDelete_Click" /><br />
		<asp:ListBox id="lb_base" runat="server" Rows="15" Width="240px" OnSelectedIndexChanged="lb_base_SelectedIndexChanged" />
	</form>
	<script type="text/javascript"><%=msg%></script>
</body>
</html>
