<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.aspx.sys.fieldinfo_modify" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
</head>
<body style="font-size:12px">
	<form id="Form1" method="post" runat="server">
		<asp:Label id="Label2" runat="server" Font-Bold="true">基础信息</asp:Label>
		<table>
			<tr><td><asp:Label id="Label5" runat="server">信息类型：</asp:Label></td><td><asp:TextBox id="tb_info_type" runat="server" /></td></tr>
			<tr><td><asp:Label id="Label4" runat="server">信息值：</asp:Label></td><td><asp:TextBox id="tb_info_name" runat="server" /></td></tr>
			<tr><td><asp:Label id="Label1" runat="server">描述：</asp:Label></td><td><asp:TextBox id="tb_info_desc" runat="server" /></td></tr>
			<tr><td><asp:Label id="lbl_info_code" runat="server">代码：</asp:Label></td><td><asp:TextBox id="tb_info_code" runat="server" /></td></tr>
			<tr><td><asp:Label id="Label3" runat="server">排序：</asp:Label></td><td><asp:TextBox id="tb_sort_id" runat="server" /></td></tr>
		</table>
		<asp:Label id="Label6" runat="server" />
		<asp:Button id="bnt_Save" runat="server" Text="保存" OnClick="bnt_Save_Click" />
		<asp:Button id="bnt_return" runat="server" Text="返回" Visible="false" />
		<asp:Button id="bnt_Col" runat="server" Text="关闭" OnClientClick="window.close();return false;" />
	</form>
	<script type="text/javascript"><%=msg%></script>
</body>
</html>
