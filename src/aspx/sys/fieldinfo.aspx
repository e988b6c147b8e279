<%@ Page Language="C#" AutoEventWireup="true" Inherits="galdevio.aspx.sys.fieldinfo" %>
<%@ Register TagPrefix="uc1" TagName="Pager" Src="../../modules/pager.ascx" %>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
</head>
<body style="font-size:12px">
	<form id="Form2" method="post" runat="server">
		<asp:Label id="Label1" runat="server" Visible="false" /><asp:DropDownList id="DDLDEPT" runat="server" Visible="false" />
		<asp:Label id="Label2" runat="server" Visible="false" /><asp:DropDownList id="DDLSEX" runat="server" Visible="false" />
		类型：<asp:Label id="lblShowMsg" runat="server" Font-Bold="true" />
		<asp:DropDownList id="ddl_tj" runat="server">
			<asp:ListItem Value="info_name">信息值</asp:ListItem>
			<asp:ListItem Value="info_desc">描述</asp:ListItem>
			<asp:ListItem Value="info_code">代码</asp:ListItem>
		</asp:DropDownList>
		<asp:TextBox id="tb_value" runat="server" />
		<asp:Button id="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
		<asp:Button id="btn_export" runat="server" Text="导出" Visible="false" />
		<uc1:Pager id="Pager1" runat="server" />
		<asp:DataGrid id="grdSQ" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" Width="100%">
			<PagerStyle Visible="false" />
			<Columns>
				<asp:BoundColumn DataField="id" HeaderText="序号" />
				<asp:BoundColumn DataField="info_type" HeaderText="信息类型" />
				<asp:BoundColumn DataField="info_name" HeaderText="信息值" SortExpression="info_name" />
				<asp:BoundColumn DataField="info_desc" HeaderText="描述" SortExpression="info_desc" />
				<asp:BoundColumn DataField="info_code" HeaderText="代码" SortExpression="info_code" />
				<asp:BoundColumn DataField="sort_id" HeaderText="排序" SortExpression="sort_id" />
			</Columns>
		</asp:DataGrid>
		<input type="hidden" id="hd" runat="server" />
		<input type="hidden" id="hd1" runat="server" />
	</form>
	<script type="text/javascript"><%=msg%></script>
	<script type="text/javascript">if ('<%=url%>' != '') openModal('<%=url%>', 450, 300);</script>
</body>
</html>
